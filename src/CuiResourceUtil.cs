/*
 * Loads a string resource library and a themed icon library into static fields, and serves strings
 * and WPF image sources from them. The static members return empty or null results until the
 * constructor has run, because only the constructor and UpdateUIStyle fill those fields. Image
 * lookups try the icon library first, by the requested resource type. They then fall back to .ico
 * or .bmp files in a folder under the system temp directory. Only the Size overload without a
 * folder name then asks for a fixed bitmap resource as a last step. UpdateUIStyle can be called
 * again later to swap the icon library when the color scheme changes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZwRibbonBase;
using ZwRibbonControls;
using SollaTro;

namespace SollaTro
{
    /// <summary>
    /// 界面资源类
    /// </summary>
    public class CuiResourceUtil
    {
        // SollaTroRes.dll：存储字符串资源
        protected static IResource mCuiResDll = null;
        // RibbonIconLight.dll：存储白色界面的图标资源
        // RibbonIconDark.dll：存储黑色界面的图标资源
        protected static IResource mResRibbonIconDll = null;

        /// <summary>
        /// Fills the shared static state for every caller: the string library first, then the icon
        /// library chosen by the current color scheme. Creating another instance replaces both
        /// libraries for all users of the static methods.
        /// </summary>
        public CuiResourceUtil(string sLang)
        {
            mCuiResDll = ZwWpfHelp.m_ResCenter.CreateResourceLibrary("SollaTroRes.dll", true, "SollaTroRes");
            // 设置风格
            UpdateUIStyle();
        }

        public static System.String GetString(string sResId)
        {
            // Returns an empty string rather than null when the string library is not loaded, so
            // bound text never receives null from this branch.
            if (null == mCuiResDll) return "";
            return (System.String)mCuiResDll.getResourceString(sResId);
        }

        /// <summary>
        /// 获取smile类型图标资源
        /// </summary>
        /// <param name="sID"></param>
        /// <param name="sSize"></param>
        /// <returns></returns>
        public static object GetIcon(String sID, System.Drawing.Size sSize)
        {
            // Null here means either that no icon library is loaded or that the library call gave
            // null, and callers handle both the same way by moving on to the file fallback.
            if (null == mResRibbonIconDll) return null;
            return mResRibbonIconDll.getResourceIcon(sID, sSize);
        }

        /// <summary>
        /// 获取bmp类型的图标资源
        /// </summary>
        /// <param name="sID"></param>
        /// <param name="sSize"></param>
        /// <returns></returns>
        public static object GetBitmap(String sID, System.Drawing.Size sSize)
        {
            if (null == mResRibbonIconDll) return null;
            return mResRibbonIconDll.getResourceBitmap(sID, sSize);
        }

        /// <summary>
        /// Lookup order: the library icon or bitmap chosen by eResType, then an image file named
        /// sID in the temp folder named by strCuixFileName. Any other eResType skips the library
        /// and goes straight to the file. The final cast gives null if the library returned
        /// something that is not an ImageSource.
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageSource(string strCuixFileName, string sID, EnumResourceType eResType, System.Drawing.Size sSize)
        {
            if (null == mResRibbonIconDll) return null;
            object obj = null;
            if (eResType == EnumResourceType.ResourceTypeSmile)
            {
                obj = GetIcon(sID, sSize);
            }
            else if (eResType == EnumResourceType.ResourceTypeBitmap)
            {
                obj = GetBitmap(sID, sSize);
            }

            if (obj == null)
            {
                obj = GetImageFromFile(strCuixFileName, sID, sSize);
                if (obj == null)
                    return null;
            }

            return obj as ImageSource;
        }

        /// <summary>
        /// Follows the same order as the overload above, but the file fallback always uses a fixed
        /// folder name. When that file is also missing, it requests a fixed bitmap resource through
        /// this same method, unless that resource is the one being looked up.
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageSource(string sID, EnumResourceType eResType, System.Drawing.Size sSize)
        {
            if (null == mResRibbonIconDll) return null;
            object obj = null;
            if (eResType == EnumResourceType.ResourceTypeSmile)
            {
                obj = GetIcon(sID, sSize);
            }
            else if (eResType == EnumResourceType.ResourceTypeBitmap)
            {
                obj = GetBitmap(sID, sSize);
            }

            if (obj == null)
            {
                obj = GetImageFromFile("ZWCAD", sID, sSize);
                if (obj == null && sID != "ZWRC_TB_SMILEY")
                    obj = GetImageSource("ZWRC_TB_SMILEY", EnumResourceType.ResourceTypeBitmap, sSize);
                if (obj == null)
                    return null;
            }

            return obj as ImageSource;
        }

        /// <summary>
        /// A non-positive size gives null at once, and any other value becomes a square request, so
        /// 16 asks the Size overload for 16 by 16.
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageSource(string sID, EnumResourceType eResType, int nSize)
        {
            if (null == mResRibbonIconDll) return null;
            if (nSize <= 0)
                return null;

            System.Drawing.Size size = new System.Drawing.Size(nSize, nSize);
            return GetImageSource(sID, eResType, size);
        }

        /// <summary>
        /// Returns only a frame whose width and height equal the requested size exactly, so an icon
        /// file holding only 32 by 32 frames gives null for a 16 by 16 request. Decoding errors are
        /// swallowed and also give null.
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageFromFileICO(string sFullPath, System.Drawing.Size size)
        {
            ImageSource ret = null;
            if (File.Exists(sFullPath))
            {
                try
                {
                    Uri sUri = new Uri(sFullPath, UriKind.RelativeOrAbsolute);
                    // IgnoreImageCache with OnLoad makes the decoder read the file now instead of
                    // reusing a cached image of the same path.
                    IconBitmapDecoder decoder = new IconBitmapDecoder(sUri, BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.OnLoad);
                    foreach (var bitmapFrame in decoder.Frames)
                    {
                        if (bitmapFrame.Width == size.Width && bitmapFrame.Height == size.Height)
                        {
                            ret = bitmapFrame;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns null for a missing file. Loading errors are not caught here and reach the
        /// caller, which in GetImageFromFile sits inside a try block.
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageFromFileBMP(string sFullPath)
        {
            System.Windows.Media.ImageSource ret = null;
            if (File.Exists(sFullPath))
            {
                System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage(new Uri(sFullPath, UriKind.Absolute));
                ret = image;
            }
            return ret;
        }

        /// <summary>
        /// Builds the path as the temp directory plus strCuixFileName plus a backslash plus sName;
        /// GetTempPath already ends with a separator, so folder "Cui" and name "a.ico" give the
        /// temp path followed by Cui\a.ico. Names without an extension are rejected before any file
        /// access.
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageFromFile(string strCuixFileName, string sName, System.Drawing.Size size)
        {
            System.Windows.Media.ImageSource ret = null;
            if (string.IsNullOrEmpty(sName) || string.IsNullOrEmpty(strCuixFileName))
                return ret;

            string sFullPath = Path.GetTempPath() + strCuixFileName + "\\" + sName;
            string sFileExeName = Path.GetExtension(sFullPath);
            if (string.IsNullOrEmpty(sFileExeName))
                return ret;

            string sActualFullPath = sFullPath;
            if (!File.Exists(sActualFullPath))
            {
                // When the plain path does not exist, the AbsolutePath of a URI built from it is
                // what gets loaded instead.
                Uri systemUri = new Uri(sActualFullPath, UriKind.RelativeOrAbsolute);
                sActualFullPath = systemUri.AbsolutePath;
            }

            try
            {
                // The System.Drawing load is used only to read the real format from the file
                // content, so an icon file with a .bmp extension still goes through the icon
                // decoder. Other formats leave the result null, and a load failure is swallowed.
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(sActualFullPath))
                {
                    if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
                    {
                        ret = GetImageFromFileICO(sActualFullPath, size);
                    }
                    else if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                    {
                        ret = GetImageFromFileBMP(sActualFullPath);
                    }
                }
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// Looks for sName in an ExtendToolTips\Images folder next to the program path, and gives
        /// null when the file is missing.
        /// </summary>
        protected static System.Windows.Media.ImageSource GetImageFromFile2(string sName)
        {
            System.Windows.Media.Imaging.BitmapImage ret = null;
            string absolutePath = ZwWpfHelp.m_sZcadProgramPath;
            // Drops everything after the last backslash, so a value of C:\App\Bin becomes C:\App
            // and the result is C:\App\ExtendToolTips\Images\ followed by sName.
            absolutePath = absolutePath.Substring(0, absolutePath.LastIndexOf("\\"));
            absolutePath = absolutePath + "\\ExtendToolTips\\Images\\" + sName;
            if (File.Exists(absolutePath))
            {
                ret = new System.Windows.Media.Imaging.BitmapImage(new Uri(absolutePath, UriKind.Absolute));
            }
            return ret;
        }

        /// <summary>
        /// 根据设置的配色方案配置不同的图标资源
        /// </summary>
        public static void UpdateUIStyle()
        {
            // Scheme 0 loads the dark icon library and 1 the light one. Any other value keeps
            // whatever library was loaded before, which is null if none was.
            int nRibbonColorScheme = CuiRibbon.GetConfigIntValue("COLORSCHEME");
            if (0 == nRibbonColorScheme)
            {
                mResRibbonIconDll = ZwWpfHelp.m_ResCenter.CreateResourceLibrary("RibbonIconDark.dll", false, "");
            }
            else if (1 == nRibbonColorScheme)
            {
                mResRibbonIconDll = ZwWpfHelp.m_ResCenter.CreateResourceLibrary("RibbonIconLight.dll", false, "");
            }
        }
    }
}
