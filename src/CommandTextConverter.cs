/*
 * Gives the display text for a command or control row: the local command name for an ICuiCommand
 * and the control name for an ICuiControl. Commands are tested first, so an object that implements
 * both shows its command name. Null values, other types and empty names all give an empty string,
 * never null. ConvertBack returns null, so the text is for display only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ZcUd;

namespace SollaTro
{
    public class CommandTextConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.String lValue = String.Empty;
            if (null == value)
            {
                return lValue;
            }
            if (value is ZcUd.ICuiCommand)
            {
                ZcUd.ICuiCommand node = value as ZcUd.ICuiCommand;
                if(null != node && !String.IsNullOrEmpty(node.CommandLocalName))
                    lValue = node.CommandLocalName;
            }
            else if (value is ZcUd.ICuiControl)
            {
                ZcUd.ICuiControl control = value as ZcUd.ICuiControl;
                if (null != control && !String.IsNullOrEmpty(control.ControlName))
                    lValue = control.ControlName;
            }
            return lValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }
}
