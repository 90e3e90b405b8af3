/*
 * Gets the 16 by 16 small image of a command for display. The value must be an ICuiCommand that is
 * also a CuiObject and has a non-empty CmdSmallImage; otherwise the result is null. The image is
 * resolved by ZcUd.UiCreatorResUtil, not through CuiResourceUtil. That lookup uses the object's
 * Database and the full path of the customization file that holds the object, as given by
 * CuiUCHelp.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ZcUd;
using ZwRibbonControls;

namespace SollaTro
{
    public class CommandIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.ImageSource ret = null;
            if (null == value || !(value is ZcUd.ICuiCommand))
            {
                return ret;
            }
            ZcUd.ICuiCommand node = value as ZcUd.ICuiCommand;
            if(null == node)
            {
                return ret;
            }
            if (String.IsNullOrEmpty(node.CmdSmallImage))
            {
                return ret;
            }

            ZcUd.CuiObject cuiObj = node as ZcUd.CuiObject;
            if(null == cuiObj)
            {
                return ret;
            }
            string sCuixFileFullName = CuiUCHelp.GetCuiFileFullPathNameByObj(cuiObj);

            ret = ZcUd.UiCreatorResUtil.GetImageFromFile(cuiObj.Database, sCuixFileFullName, node.CmdSmallImage, new System.Drawing.Size(16, 16));
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }
}
