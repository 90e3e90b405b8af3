/*
 * Gives the type column text for a command or control row. A command shows its CommandSource in
 * upper case, so "custom" becomes "CUSTOM". A command without a source shows the localized string
 * ID_CUI3004, which is empty if the string library is not loaded. A control shows its ControlType
 * unchanged, and null or other values give an empty string.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Data;
using SollaTro;
using ZcUd;

namespace SollaTro
{
    public class CommandTypeTextConverter : IValueConverter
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
                if (null != node && !String.IsNullOrEmpty(node.CommandSource))
                    lValue = node.CommandSource.ToUpper();
                if (String.IsNullOrEmpty(lValue))
                    lValue = CuiResourceUtil.GetString("ID_CUI3004");
            }
            else if (value is ZcUd.ICuiControl)
            {
                ZcUd.ICuiControl control = value as ZcUd.ICuiControl;
                if (null != control && !String.IsNullOrEmpty(control.ControlType))
                    lValue = control.ControlType;
            }
            return lValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }
}
