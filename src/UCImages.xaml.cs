/*
 * Shows a clickable grid of 16x16 toolbar images that the user can pick for the command being
 * edited in the customization window. Init fills the grid once from three sources in order: the
 * built-in image name list, bmp/ico/png files in each open customization database's temp folder,
 * and resource images from a DLL stored beside each customization file. Picking a button
 * broadcasts the image name and the chosen size mode through the shared message center, and
 * selection messages coming back update the preview and the name box. The collections that track
 * loaded buttons and names are emptied in UnInit.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using ZcUd;
using ZwRibbonBase;
using ZwSoft.ZwCAD.ApplicationServices;
using System;

namespace SollaTro
{
    /// <summary>
    /// UCImages.xaml 的交互逻辑
    /// </summary>
    public partial class UCImages : UserControl, IZwWpfMsg
    {
        private CuiMainWnd mParentForm = null;
        private CWpfMessageCenter m_MsgCenter = ZwWpfHelp.m_MsgCenter;
        /// <summary>
        /// Every toggle button created for the grid, kept so UnInit can call UnInit on each one.
        /// </summary>
        private List<CUIToggleButton> m_UIButtons = new List<CUIToggleButton>();
        /// <summary>
        /// File image names already shown, from temp folders or added on selection, used to skip
        /// duplicates; List.Contains compares these strings case-sensitively.
        /// </summary>
        private List<string> m_FileImages = new List<string>();
        /// <summary>
        /// Maps a customization file's base name to the resource image names already added from its
        /// DLL, so a name used by several macros yields one button per file.
        /// </summary>
        public Dictionary<string, List<string>> mDllImageNames = new Dictionary<string, List<string>>();
       /// <summary>
       /// Database set being edited, read through the parent window; null until Init has supplied a
       /// parent.
       /// </summary>
       internal DatabaseSet EditDatabaseSet
       {
           get
           {
               if (mParentForm == null)
               {
                   return null;
               }
               return mParentForm.EditDatabaseSet;
           }
       }
        /// <summary>
        /// Subscribes to two message types, wires the button clicks, loads localized labels and
        /// applies the style once, so the control already looks right before Init is called.
        /// </summary>
        public UCImages()
        {
            InitializeComponent();
            m_MsgCenter.SubscribeMsg(this, MsgType.CuiSelectBaseObject);
            m_MsgCenter.SubscribeMsg(this, MsgType.CuiSelectChangeObjByMenuMacro);
            BtnEdit.Click += new RoutedEventHandler(BtnEdit_Click);
            BtnEdit.Content = CuiResourceUtil.GetString("ID_CUI3168");//编辑...
            BtnOut.Content = CuiResourceUtil.GetString("ID_CUI3346");//导出...
            rBtnSmall.Content = CuiResourceUtil.GetString("ID_CUI3464");//小图像
            rBtnLarge.Content = CuiResourceUtil.GetString("ID_CUI3465");//大图像
            rBtnBoth.Content = CuiResourceUtil.GetString("ID_CUI3497");//大&小图像
            labName.Content = CuiResourceUtil.GetString("ID_CUI3462");//名称
            labName.Content += ":";
            BtnOut.Click += new RoutedEventHandler(BtnOut_Click);

            this.MouseLeftButtonDown += UCImages_MouseLeftButtonDown;
            updateStyle();
        }
        /// <summary>
        /// Starts from a fixed dark palette and, when a ribbon manager exists, replaces the
        /// background, text and border colors with the manager's list control and button colors;
        /// only R, G and B are copied, so the resulting colors are always fully opaque.
        /// </summary>
        public void updateStyle()
        {
            System.Windows.Media.Color bkg = System.Windows.Media.Color.FromRgb(66,75,86);
            System.Windows.Media.Color border = System.Windows.Media.Color.FromRgb(110,117,125);
            System.Windows.Media.Color foreColor = System.Windows.Media.Color.FromRgb(255,255,255);
            Manager m = Manager.GetManager();
            if (m != null)
            {
                bkg = System.Windows.Media.Color.FromRgb(m.RibbonListCtrlBkgColor.R,m.RibbonListCtrlBkgColor.G,m.RibbonListCtrlBkgColor.B);
                foreColor = System.Windows.Media.Color.FromRgb(m.RibbonListCtrlForgColor.R,m.RibbonListCtrlForgColor.G,m.RibbonListCtrlForgColor.B);
                border = System.Windows.Media.Color.FromRgb(m.RibbonButtonBorderBkgColor.R,m.RibbonButtonBorderBkgColor.G,m.RibbonButtonBorderBkgColor.B);
            }
            System.Windows.Media.Brush bkgBkg = new System.Windows.Media.SolidColorBrush(bkg);
            System.Windows.Media.Brush bkgBorder = new System.Windows.Media.SolidColorBrush(border);
            System.Windows.Media.Brush foreForegourd = new System.Windows.Media.SolidColorBrush(foreColor);

            this.frmBD.Background = bkgBkg;
            this.frmBD.BorderBrush = bkgBorder;
            this.gridImages.Background = bkgBkg;
            this.imagePanel.Background = bkgBkg;
            this.rBtnSmall.Foreground = foreForegourd;
            this.rBtnLarge.Foreground = foreForegourd;
            this.rBtnBoth.Foreground = foreForegourd;

            
            this.labName.Background = bkgBkg;
            this.labName.Foreground = foreForegourd;
            this.imageName.Background = bkgBkg;
            this.imageName.Foreground = foreForegourd;
            this.scroll.Background = bkgBkg;
        }
        /// <summary>
        /// Reverses the constructor and Init: unsubscribes from the message center, empties the
        /// grid, releases each button and clears the tracking collections, so a later Init finds an
        /// empty panel and rebuilds the grid.
        /// </summary>
        public void UnInit()
        {
            m_MsgCenter.UnSubscribeMsg(this, MsgType.CuiSelectBaseObject);
            m_MsgCenter.UnSubscribeMsg(this, MsgType.CuiSelectChangeObjByMenuMacro);
            m_MsgCenter.UnSubscribeMsg(this, MsgType.CuiImageCustomDeleteSucess);
            
            panel.Children.Clear();
            foreach (CUIToggleButton c in m_UIButtons)
            {
                c.UnInit();
            }
            m_UIButtons.Clear();
            mDllImageNames.Clear();
            m_FileImages.Clear();

        }
        void UCImages_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        void BtnOut_Click(object sender, RoutedEventArgs e)
        {
        }
        void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 是否为资源文件
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        bool IsResourceImage(string sName)
        {
            // A name counts as a resource identifier when it has no file extension: "abc" has no
            // dot and returns true, "abc.bmp" yields ".bmp" and returns false, and "abc." has a
            // dot but an empty extension, so it also returns true.
            string fileNamepath = string.Empty;
            if (sName.Contains("."))
            {
                // Path.GetExtension can throw on characters that are invalid in a path, so any
                // exception is treated as having no extension and the name counts as a resource.
                try
                {
                    fileNamepath = Path.GetExtension(sName);
                    if (string.IsNullOrEmpty(fileNamepath))
                    {
                        fileNamepath = string.Empty;
                    }
                }
                catch
                {
                    fileNamepath = string.Empty;
                }
            }
            if (string.IsNullOrEmpty(fileNamepath))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds a button for each bmp, ico or png file found directly in each database's temp
        /// folder and skips names already in m_FileImages; subfolders are not searched because
        /// GetFiles is called without a search option.
        /// </summary>
        void LoadFileImage()
        {
            if (EditDatabaseSet == null || EditDatabaseSet.NamedDicts == null)
            {
                return;
            }
            // NamedDicts is enumerated as key/value pairs, and entries with a null key or value
            // are skipped.
            foreach (var v in EditDatabaseSet.NamedDicts)
            {
                if (v.Key == null || v.Value == null)
                {
                    continue;
                }
                ZcUd.Database Database = v.Value;
                if (Database == null)
                {
                    continue;
                }
                //图像文件
                string sTempFilePath = Database.CuixTempPath;
                // A database whose temp folder does not exist adds nothing, and the loop moves on
                // to the next one.
                if (false == System.IO.Directory.Exists(sTempFilePath))
                {
                    continue;
                }
                foreach (string file in System.IO.Directory.GetFiles(sTempFilePath))
                {
                    if (file == null)
                    {
                        continue;
                    }
                    string sExt = Path.GetExtension(file);
                    if (string.IsNullOrEmpty(sExt))
                    {
                        continue;
                    }

                    // The extension check ignores case, so ".PNG" and ".png" both pass; every
                    // other file type is skipped.
                    if (string.Compare(sExt, ".bmp", true) != 0 && string.Compare(sExt, ".ico", true) != 0 && string.Compare(sExt, ".png", true) != 0)
                    {
                        continue;
                    }
                    string path = file;
                    // If the listed path no longer exists as a file, it is rebuilt through a Uri;
                    // only the file name taken from it is used afterwards.
                    if (!System.IO.File.Exists(path))
                    {
                        Uri uri = new Uri(path, UriKind.RelativeOrAbsolute);
                        path = uri.AbsolutePath;
                    }
                    string name = Path.GetFileName(path);
                    // Files are matched by name only, so the same file name in two databases' temp
                    // folders appears once, with the image from the first database.
                    if (m_FileImages.Contains(name))
                    {
                        continue;
                    }

                    try
                    {
                        ImageSource source = null;
                        // The image is loaded by name through its database at 16x16; a null result
                        // or any exception skips the file without stopping the loop.
                        source = Database.getImageSouce(name, new System.Drawing.Size(16, 16));
                        if (source == null)
                        {
                            continue;
                        }
                        CUIToggleButton btn = new CUIToggleButton();
                        btn.IsSmall = true;
                        btn.SmallImageSource = source;
                        btn.objData = name;
                        btn.ToolTip = name;
                        panel.Children.Add(btn);
                        m_UIButtons.Add(btn);
                        // The name is recorded only after the button is added, so later databases
                        // and selection messages treat this name as already present.
                        m_FileImages.Add(name);
                        btn.IsCheckedChangeEvent += new CUIToggleButton.IsCheckedChangeHandle(btn_IsCheckedChangeEvent);
                    }
                    catch
                    { 
                    }
                }
            }
        }

        /// <summary>
        /// Adds buttons for images stored in a resource DLL named after each customization file,
        /// but only for names that the file's menu macros use as small images. For example,
        /// dir\Custom.cuix is paired with dir\Custom.dll.
        /// </summary>
        void LoadCustomDllImage()
        {
            if (EditDatabaseSet == null || EditDatabaseSet.NamedDicts == null)
            {
                return;
            }
  
            // Caches one resource library per DLL path for the length of this call, compared
            // without regard to case, so databases that share a DLL open it once.
            Dictionary<string, IResource> dicResource = new Dictionary<string, IResource>(StringComparer.OrdinalIgnoreCase);
            foreach (var v in EditDatabaseSet.NamedDicts)
            {
                if (v.Key == null || v.Value == null)
                {
                    continue;
                }
                ZcUd.Database Database = v.Value;
                if (Database == null)
                {
                    continue;
                }
                string sCuixFilePath = Database.CuixFilePathName;
                string sDir = Path.GetDirectoryName(sCuixFilePath);
                string sName = Path.GetFileNameWithoutExtension(sCuixFilePath);
                // The DLL path is built from the customization file's folder plus its base name
                // with a .dll extension; when no such file exists, the database is skipped.
                string sDllpath = sDir + "\\" + sName + ".dll";
                if (false == File.Exists(sDllpath))
                {
                    continue;
                }

                IResource res = null;
                if (dicResource.ContainsKey(sDllpath))
                {
                    res = dicResource[sDllpath];
                }
                else
                {
                    // A failed load returns null and is not cached, so another database with the
                    // same DLL path tries to load it again.
                    res = ZwWpfHelp.m_ResCenter.CreateResourceLibrary(sDllpath, false, null);
                    if (null != res)
                    {
                        dicResource.Add(sDllpath, res);
                    }
                }
                if (res != null && mDllImageNames != null)
                {

                    List<string> sList = null;
                    // The name list is keyed by base name only, so two customization files with
                    // the same base name in different folders share one list, and names found for
                    // one suppress the same names for the other.
                    if (mDllImageNames.ContainsKey(sName))
                    {
                        sList = mDllImageNames[sName];
                    }
                    else
                    {
                        sList = new List<string>();
                        mDllImageNames.Add(sName, sList);
                    }
                    if (sList != null)
                    {
                        MenuGroup menugroup = Database.MenuGroup;
                        if (menugroup != null)
                        {
                            CuiObjectContainer macrogroups = menugroup.MacroGroups as CuiObjectContainer;
                            if (macrogroups != null)
                            {
                                // Walks the macro groups and their menu macros; each level is cast
                                // to CuiObjectContainer and is skipped if the cast fails.
                                foreach (MacroGroup macrogroup in macrogroups)
                                {
                                    if (macrogroup != null )
                                    {
                                        CuiObjectContainer menumacros = macrogroup.MenuMacros as CuiObjectContainer;
                                        if (menumacros != null)
                                        {
                                            foreach (MenuMacro menumacro in menumacros)
                                            {
                                                if (menumacro == null)
                                                {
                                                    continue;
                                                }
                                                ZcUd.Macro cmdmacro = menumacro.Macro;
                                                if (cmdmacro == null)
                                                {
                                                    continue;
                                                }
                                                ZcUd.SmallImage cmdimage = cmdmacro.SmallImage;
                                                if (cmdimage == null)
                                                {
                                                    continue;
                                                }
                                                string name = cmdimage.SmallImageName;
                                                // Only names without a file extension are looked up
                                                // in the DLL; names with an extension are left to
                                                // the file-based loading.
                                                if (false == IsResourceImage(name))
                                                {
                                                    continue;
                                                }
                                                if (true == sList.Contains(name))
                                                {
                                                    continue;
                                                }
                                                ImageSource source = null;
                                                // Tries the DLL's icon resource first and falls back
                                                // to its bitmap resource, both at 16x16; a result
                                                // that is not a WPF ImageSource is skipped.
                                                object oImage = res.getResourceIcon(name, new System.Drawing.Size(16, 16));
                                                if(oImage == null)
                                                {
                                                    oImage = res.getResourceBitmap(name,new System.Drawing.Size(16,16));
                                                }
                                                if (oImage != null)
                                                {
                                                    source = oImage as System.Windows.Media.ImageSource;
                                                    if (source == null)
                                                    {
                                                        continue;
                                                    }
                                                    CUIToggleButton btn = new CUIToggleButton();
                                                    btn.IsSmall = true;
                                                    btn.SmallImageSource = source;
                                                    btn.objData = name;
                                                    btn.ToolTip = name;
                                                    panel.Children.Add(btn);
                                                    m_UIButtons.Add(btn);
                                                    btn.IsCheckedChangeEvent += new CUIToggleButton.IsCheckedChangeHandle(btn_IsCheckedChangeEvent);
                                                    // Recording the name here stops later macros that
                                                    // use the same image from adding a second button.
                                                    sList.Add(name);
                                                    mDllImageNames[sName] = sList;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Records the parent, then builds the grid only while the panel is empty, so repeated
        /// calls keep the existing buttons; UnInit must run first to force a rebuild.
        /// </summary>
        public void Init(CuiMainWnd pParent)
        {
            mParentForm = pParent;
            if (panel.Children.Count > 0)
            {
                return;
            }
            panel.Children.Clear();
            mDllImageNames.Clear();
            m_FileImages.Clear();
            // Built-in images come first. If the lookup with a size returns nothing, the overload
            // that takes an integer size is tried, and the button is added even when both return
            // null.
            foreach (string sImageName in ZwWpfHelp.G_ImageNames)
            {
                CUIToggleButton btn = new CUIToggleButton();
                btn.IsSmall = true;
                btn.SmallImageSource = CuiResourceUtil.GetImageSource(sImageName, EnumResourceType.IMAGE_T_CADBMPF, new System.Drawing.Size(16, 16));
                if (btn.SmallImageSource == null)
                {
                    btn.SmallImageSource = CuiResourceUtil.GetImageSource(sImageName, EnumResourceType.IMAGE_T_CADBMPF, 16); 
                }
                btn.objData = sImageName;
                btn.ToolTip = sImageName;
                panel.Children.Add(btn);
                m_UIButtons.Add(btn);
                btn.IsCheckedChangeEvent += new CUIToggleButton.IsCheckedChangeHandle(btn_IsCheckedChangeEvent);
            }
            //加载自定义图像
            LoadFileImage();
            //加载Dll图像
            LoadCustomDllImage();
        }

        /// <summary>
        /// Runs when any grid button is toggled. It maps the size radio buttons to a code (1 small,
        /// 2 large, 0 otherwise), sends the image name and the code with the button as sender, then
        /// shows the image in the preview. For example, with Large checked, a click sends the name
        /// and 2.
        /// </summary>
        void btn_IsCheckedChangeEvent(object sender, ZwWpfEventArgs e)
        {
            CUIToggleButton btn = sender as CUIToggleButton;
            int nSizeType = 0;
            if (rBtnSmall.IsChecked.Value)
            {
                nSizeType = 1;
            }
            else if (rBtnLarge.IsChecked.Value)
            {
                nSizeType = 2;
            }
            else
            {
                nSizeType = 0;
            }
            // The selection message goes out before the preview and the name box change.
            ZwWpfHelp.m_MsgCenter.SendMessage(btn, null, MsgType.CuiSelectImage, btn.objData, nSizeType);
            this.ImgCurrent.Source = btn.SmallImageSource;
            if (btn.objData is string)
            {
                this.imageName.Text = btn.objData as string;
            }
            // The button is unchecked at once, so it behaves like a push button and the same image
            // can be picked again.
            btn.IsChecked = false;
            // Edit and export are enabled only while a preview image is shown.
            if (this.ImgCurrent.Source == null)
            {
                this.BtnEdit.IsEnabled = false;
                this.BtnOut.IsEnabled = false;
            }
            else
            {
                this.BtnEdit.IsEnabled = true;
                this.BtnOut.IsEnabled = true;
            }
        }



        public void SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
        }

        /// <summary>
        /// Handles selection messages from other panels: one updates the preview and may add a
        /// custom image button, the other only loads an image into the shared temporary image slot.
        /// </summary>
        public void OnMessage(MsgType nId, object wParam, object lParam)
        {
            switch (nId)
            {
                case MsgType.CuiSelectBaseObject:
                    {
                        // The payload must be a command; any other non-null object ends handling,
                        // and a null payload also ends at the cast check below.
                        if (wParam != null)
                        {
                            if (wParam is ICuiCommand == false)
                            {
                                break;
                            }
                        }
                        ICuiCommand cmd = wParam as ICuiCommand;
                        if (cmd == null)
                        {
                            break;
                        }

                        CuiObject cuiObj = cmd as CuiObject;
                        if (cuiObj == null)
                        {
                            break;
                        }
                        string sCuiFileFullPathName = CuiUCHelp.GetCuiFileFullPathNameByObj(cmd as CuiObject);
                        // Loads the command's small image at 16x16 through the owning database and
                        // the customization file path.
                        this.ImgCurrent.Source = ZcUd.UiCreatorResUtil.GetImageFromFile(cuiObj.Database, sCuiFileFullPathName, cmd.CmdSmallImage, new System.Drawing.Size(16, 16));
                        if (this.ImgCurrent.Source != null)
                        {
                            // When the image loaded and its menu macro is flagged as having a
                            // custom image, one button for that image is added and the flag is
                            // cleared, so selecting the command again adds no duplicate.
                            if (!System.String.IsNullOrEmpty(cmd.CommandMenuMacroID))
                            {
                                MenuMacro menumacro = null;
                                if (cmd is MenuMacro)
                                {
                                    menumacro = cmd as MenuMacro;
                                }
                                else
                                {
                                    // A command that is not itself a menu macro is resolved to one
                                    // through its database, using the macro ID.
                                    menumacro = cuiObj.Database.GetMenuMarco(cmd.CommandMenuMacroID);
                                }
                                if (menumacro != null)
                                {
                                    if (menumacro.IsCustomImage)
                                    {
                                        menumacro.IsCustomImage = false;

                                        CUIToggleButton btn = new CUIToggleButton();
                                        btn.IsSmall = true;
                                        panel.Children.Add(btn);
                                        m_UIButtons.Add(btn);
                                        bool bBig = false;
                                        // When lParam is present it is a boolean that picks the
                                        // large image; in that case the image is reloaded from the
                                        // large image name, otherwise the preview image just
                                        // loaded is reused.
                                        if (lParam != null)
                                        {
                                            bBig = (bool)lParam;
                                        }
                                        if (bBig)
                                        {
                                            btn.objData = cmd.CmdBigImage;
                                            btn.ToolTip = cmd.CmdBigImage;
                                            btn.SmallImageSource = ZcUd.UiCreatorResUtil.GetImageFromFile(cuiObj.Database, sCuiFileFullPathName, cmd.CmdBigImage, new System.Drawing.Size(16, 16));
                                            m_FileImages.Add(cmd.CmdBigImage);

                                        }
                                        else
                                        {
                                            btn.objData = cmd.CmdSmallImage;
                                            btn.ToolTip = cmd.CmdSmallImage;
                                            btn.SmallImageSource = this.ImgCurrent.Source;
                                            m_FileImages.Add(cmd.CmdSmallImage);
                                        }

                                        btn.IsCheckedChangeEvent += new CUIToggleButton.IsCheckedChangeHandle(btn_IsCheckedChangeEvent);
                                    }
                                }
                            }
                        }
                        // When the command's own image cannot be loaded, a default resource name
                        // is tried so the preview is not left blank.
                        if (this.ImgCurrent.Source == null)
                        {
                            //读取默认图像  
                            this.ImgCurrent.Source = ZcUd.UiCreatorResUtil.GetImageFromFile(cuiObj.Database, sCuiFileFullPathName, "ZWRC_TB_SMILEY", new System.Drawing.Size(16, 16));
                        }
                        if (this.ImgCurrent.Source == null)
                        {
                            this.BtnEdit.IsEnabled = false;
                            this.BtnOut.IsEnabled = false;
                        }
                        else
                        {
                            this.BtnEdit.IsEnabled = true;
                            this.BtnOut.IsEnabled = true;
                        }
                        // The name box always shows the small image name, even when the large
                        // image was added as a button.
                        this.imageName.Text = cmd.CmdSmallImage;
                        break;

                    }
                // For this message the command arrives in lParam, not wParam, and the image goes
                // to the shared ZwWpfHelp.G_TempImage slot instead of this control's preview, with
                // the same default fallback.
                case MsgType.CuiSelectChangeObjByMenuMacro:
                    {
                        if (lParam != null)
                        {
                            if (lParam is ICuiCommand == false)
                            {
                                break;
                            }
                        }

                        ICuiCommand cmd = lParam as ICuiCommand;
                        if (cmd == null)
                        {
                            break;
                        }
                        // The slot is cleared before the object checks, so a command that is not a
                        // CuiObject leaves it null instead of holding the previous image.
                        ZwWpfHelp.G_TempImage = null;
                        CuiObject cuiObj = cmd as CuiObject;
                        if (cuiObj == null)
                        {
                            break;
                        }
                        string sCuiFileFullPathName = CuiUCHelp.GetCuiFileFullPathNameByObj(cuiObj);
                        ZwWpfHelp.G_TempImage = ZcUd.UiCreatorResUtil.GetImageFromFile(cuiObj.Database, sCuiFileFullPathName, cmd.CmdSmallImage, new System.Drawing.Size(16, 16));
                        if (ZwWpfHelp.G_TempImage == null)
                        {
                            //读取默认图像
                            ZwWpfHelp.G_TempImage = ZcUd.UiCreatorResUtil.GetImageFromFile(cuiObj.Database, sCuiFileFullPathName, "ZWRC_TB_SMILEY", new System.Drawing.Size(16, 16));
                        }
                        break;
                    }
            }
        }
    }
}
