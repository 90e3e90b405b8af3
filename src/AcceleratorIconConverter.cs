/*
 * Picks a 16 by 16 status icon for a shortcut key entry. Only ICuiAccelerator values are handled.
 * The Active, NotActive and NotSigned states map to their own resource ids, while any other state
 * and any other value give null, so no icon is shown.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ZcUd;
using ZwRibbonBase;
using ZwRibbonControls;

namespace SollaTro
{
    public class AcceleratorIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.ImageSource ret = null;
            if (null == value)
            {
                return ret;
            }

            if (!(value is ZcUd.ICuiAccelerator))
            {
                return ret;
            }

            // The type test above guarantees the cast succeeds, so StatusProp is read without a
            // null check.
            ZcUd.eAcceleratorStatus status = (value as ZcUd.ICuiAccelerator).StatusProp;
            System.String resId = "";
            if (ZcUd.eAcceleratorStatus.Active == status)
            {
                resId = "ZWRC_ACC_ACTIVE";
            }
            else if (ZcUd.eAcceleratorStatus.NotActive == status)
            {
                resId = "ZWRC_ACC_NOTACTIVE";
            }
            else if (ZcUd.eAcceleratorStatus.NotSigned == status)
            {
                resId = "ZWRC_ACC_NOTSIGNED";
            }
            if (!String.IsNullOrEmpty(resId))
            {
                // The Size overload is used, so an id missing from the library falls back to a
                // file of the same name and then to the fixed bitmap resource.
                ret = CuiResourceUtil.GetImageSource(resId, EnumResourceType.ResourceTypeSmile, new System.Drawing.Size(16, 16));
            }

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
