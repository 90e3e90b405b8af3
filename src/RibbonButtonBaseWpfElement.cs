/*
 * Wraps WPF framework elements for the ribbon UI and turns native bitmap handles from line-weight,
 * line-type and font entries into WPF BitmapImage objects for dropdown previews. The element
 * classes only pass their arguments on to ZwWpfElement; the stack-panel, toggle-button and
 * split-button wrappers also fix their own control type. Each converter copies the handle into a
 * GDI+ Bitmap and may recolour it. It then encodes the bitmap as BMP into a memory stream and
 * gives that stream to a BitmapImage. No converter supports conversion back.
 */
using ZwRibbonBase;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.IO;
using ZcRi;
using System;
using System.Windows;

namespace SollaTro
{
    public class PanelWpfElement : ZcRi.ZwWpfElement
    {
        public PanelWpfElement(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm) : base(uid, ctrlType, parentElm, frameworkElm)
        {
        }

        public void updateUIStyle()
        {
        }
    }

    public class StackPanelWpfElement : ZwWpfElement
    {
        /// <summary>
        /// The ctrlType argument is ignored; the base class always receives
        /// EnumControlType.StackPanel.
        /// </summary>
        public StackPanelWpfElement(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm) : base(uid, EnumControlType.StackPanel, parentElm, frameworkElm)
        {
        }
    }

    public class  RibbonButtonBaseWpfElement : ZwWpfElement
    {
        protected string mId;

        /// <summary>
        /// 定义一个 RibbonButtonBaseWpfElement，有参构造函数
        /// </summary>
        /// <param name="uid">定义控件唯一的ID</param>
        /// <param name="ctrlType">定义控件的类型 </param>
        /// <param name="parentElm">定义控件的父亲控件信息类</param>
        /// <param name="frameworkElm">RibbonButtonWpfElement 加载的RibbonUI组件</param>
        public RibbonButtonBaseWpfElement(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm) : base(uid, ctrlType, parentElm, frameworkElm)
        {
        }
    }

    public class RibbonToggleButtonWpfElement : RibbonButtonBaseWpfElement
    {
        /// <summary>
        /// The ctrlType argument is ignored in favour of EnumControlType.RibbonToggleButton.
        /// </summary>
        public RibbonToggleButtonWpfElement(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm) : base(uid, EnumControlType.RibbonToggleButton,parentElm, frameworkElm)
        {
        }
    }

    public class RibbonSplitButtonWpfElement : RibbonButtonBaseWpfElement
    {
        /// <summary>
        /// The ctrlType argument is ignored in favour of EnumControlType.RibbonSplitButton.
        /// </summary>
        public RibbonSplitButtonWpfElement(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm) : base(uid, EnumControlType.RibbonSplitButton,parentElm, frameworkElm)
        {
        }
    }

    [System.Windows.Data.ValueConversion(typeof(ZwRibbonBase.LineWeightInfo), typeof(System.Windows.Media.Imaging.BitmapImage))]
    //下拉框数据转场换类
    public class PreviewLineWeightCmbConverter : System.Windows.Data.IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, or a value whose ToString is empty, yields no image, so the bound element
            // shows nothing.
            if (value == null || value.ToString() == "")
            { return null; }

            // A zero handle returns null before any GDI+ call is made.
            IntPtr img = (value as LineWeightInfo).hBitmap;
            if (IntPtr.Zero == img)
                return null;

            // FromHbitmap copies the pixels into a new GDI+ Bitmap; the native handle itself is
            // not released here.
            Bitmap b = System.Drawing.Image.FromHbitmap(img);
            // Recolouring happens only when the converter parameter is exactly a WPF Color; any
            // other parameter leaves the bitmap as drawn.
            if (null != parameter && parameter.GetType() == typeof(System.Windows.Media.Color))
            {
                System.Windows.Media.Color selColor = (System.Windows.Media.Color)parameter;//用户选择了前景色
                // Alpha is forced to 255, so a translucent selection still paints opaque. For a
                // selection of R=0, G=128, B=255, each white pixel becomes ARGB (255, 0, 128,
                // 255).
                System.Drawing.Color front = System.Drawing.Color.FromArgb(255, selColor.R, selColor.G, selColor.B);
                System.Drawing.Color back = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                var Size = b.Size;
                int width = Size.Width;
                int height = b.Size.Height;
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        // Only pixels exactly equal to opaque white (255, 255, 255, 255) are
                        // replaced, and near-white pixels keep their colour. Calling GetPixel and
                        // SetPixel per pixel costs width times height calls.
                        if (b.GetPixel(i, j).Equals(back))
                        {
                            b.SetPixel(i, j, front);
                        }
                    }
                }
            }
            Stream imgStream = new MemoryStream();
            // Encoding to BMP in memory lets the GDI+ bitmap be disposed at once, after which the
            // stream holds the image data.
            b.Save(imgStream, System.Drawing.Imaging.ImageFormat.Bmp);
            b.Dispose();
            // Save leaves the position at the end; rewinding lets BitmapImage read the image from
            // its first byte.
            imgStream.Position = 0;
            BitmapImage bmp = new BitmapImage();
            bmp.BeginInit();
            // The memory stream is left open and stays referenced by the BitmapImage through
            // StreamSource.
            bmp.StreamSource = imgStream;
            bmp.EndInit();
            return bmp;

        }

        /// <summary>
        /// There is no reverse conversion: any value yields null.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    [System.Windows.Data.ValueConversion(typeof(ZwRibbonBase.LineTypeInfo), typeof(System.Windows.Media.Imaging.BitmapImage))]
    //下拉框数据转场换类
    public class PreviewLineTypeCmbConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Same pipeline as PreviewLineWeightCmbConverter, applied to the hBitmap of a
        /// LineTypeInfo, including the white-to-selected-colour recolouring.
        /// </summary>
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || value.ToString() == "")
            { return null; }

            IntPtr img = (value as LineTypeInfo).hBitmap;
            if (IntPtr.Zero == img)
                return null;

            Bitmap b = System.Drawing.Image.FromHbitmap(img);
            if (null != parameter && parameter.GetType() == typeof(System.Windows.Media.Color))
            {
                System.Windows.Media.Color selColor = (System.Windows.Media.Color)parameter;//用户选择了前景色
                System.Drawing.Color front = System.Drawing.Color.FromArgb(255, selColor.R, selColor.G, selColor.B);
                System.Drawing.Color back = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                var Size = b.Size;
                int width = Size.Width;
                int height = b.Size.Height;
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        if (b.GetPixel(i, j).Equals(back))
                        {
                            b.SetPixel(i, j, front);
                        }
                    }
                }
            }
            Stream imgStream = new MemoryStream();
            b.Save(imgStream, System.Drawing.Imaging.ImageFormat.Bmp);
            b.Dispose();
            imgStream.Position = 0;
            BitmapImage bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.StreamSource = imgStream;
            bmp.EndInit();
            return bmp;

        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    [System.Windows.Data.ValueConversion(typeof(ZwRibbonBase.FontMetaInfo), typeof(System.Windows.Media.Imaging.BitmapImage))]
    //下拉框数据转场换类
    public class PreviewFontImageConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Same pipeline for FontMetaInfo.bmpHandle, except that the parameter is ignored and no
        /// pixels are recoloured.
        /// </summary>
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || value.ToString() == "")
            { return null; }

            IntPtr img = (value as FontMetaInfo).bmpHandle;
            if (IntPtr.Zero == img)
                return null;
            Bitmap b = System.Drawing.Image.FromHbitmap(img);
            Stream imgStream = new MemoryStream();
            b.Save(imgStream, System.Drawing.Imaging.ImageFormat.Bmp);
            b.Dispose();
            imgStream.Position = 0;
            BitmapImage bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.StreamSource = imgStream;
            bmp.EndInit();
            return bmp;

        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
