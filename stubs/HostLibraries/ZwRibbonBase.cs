/*
 * Stand-in for the host CAD program's ZwRibbonBase library: the message center that joins the
 * editor's panels, the message ids, the resource center with its string and icon libraries, and
 * the small shared types the editor reads. Written from the editor's calls; no Windows API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace ZwRibbonBase
{
    public interface IZwWpfMsg
    {
        void SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam);
        void PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam);
        void OnMessage(MsgType nId, object wParam, object lParam);
    }

    /// <summary>
    /// Message ids. Some messages are sent under one name and received under another: those names
    /// share one value.
    /// </summary>
    public enum MsgType
    {
        EXECCUICOMMAND = 1,
        CUI_MSG_PUSH_ITEM,
        CUI_MSG_UPADTE_IMAGE,
        CUI_MSG_TOOLBAR_PREVIEW_UPDATE,
        CUI_MSG_TOOLBAR_ITEM_UPDATE_IMAGE,
        COMMAND_MODIFYSMALLIMAGE = CUI_MSG_TOOLBAR_ITEM_UPDATE_IMAGE,
        CUI_MSG_TOOLBAR_TREENODE_UPDATE,
        CuiSelectChangeObjByMenuMacro,
        CUI_MSG_SEND_IMAGE = CuiSelectChangeObjByMenuMacro,
        CUIMGR_POSTPREVIEWCUI,
        CUI_MSG_CUSTOMIZE_EDIT_SHOW = CUIMGR_POSTPREVIEWCUI,
        MC_PREVIEW_MACRO = CUIMGR_POSTPREVIEWCUI,
        CUIMGR_POSTATIVECUI,
        CUIMGR_POSTDRAG,
        CuiImageCustomDeleteSucess,
        CuiSelectBaseObject,
        COMMAND_SELECT = CuiSelectBaseObject,
        ICONPREVIEW_ICONCHANGE,
        CuiSelectImage = ICONPREVIEW_ICONCHANGE,
        RIXML_UPDATE_UI,
        DATABASE_MODIFY = RIXML_UPDATE_UI,
        RIMESSAGE_SELECTED,
        RIMESSAGE_UPDATE_MENU_BUTTON,
        RibbonTree_ACCELERATOR_DELETE,
        RibbonTree_ACCELERATOR_RIGHT_IMAGEANDBUTTON_UPDATE,
        RibbonTree_UIDLG_SELECTED,
        RibbonTree_WorkSpace_DEFINE,
        RibbonTree_WorkSpace_DEFINE_QUIT,
        UITREE_ADD,
        UITREE_SEARCH,
        ACCELERATOR_CHANGE,
        COMMAND_CHANGECMD,
        CUISTRUCT_CHANGE,
        INFORMATION_SET,
        OBJECT_REMOVESELECTED,
        OBJECT_SELECTCHANGE,
        SELECT_OBJECT,
        TOOLBAR_DROP_CLEARCOMBOX,
        WORKSPACE_GETDATA
    }

    /// <summary>Ribbon message ids; the files cast them to MsgType, so each has that value.</summary>
    public enum eRibbonMsg
    {
        ACCELERATOR_CHANGE = MsgType.ACCELERATOR_CHANGE,
        COMMAND_CHANGECMD = MsgType.COMMAND_CHANGECMD,
        COMMAND_MODIFYSMALLIMAGE = MsgType.COMMAND_MODIFYSMALLIMAGE,
        COMMAND_SELECT = MsgType.COMMAND_SELECT,
        CUISTRUCT_CHANGE = MsgType.CUISTRUCT_CHANGE,
        DATABASE_MODIFY = MsgType.DATABASE_MODIFY,
        ICONPREVIEW_ICONCHANGE = MsgType.ICONPREVIEW_ICONCHANGE,
        INFORMATION_SET = MsgType.INFORMATION_SET,
        OBJECT_REMOVESELECTED = MsgType.OBJECT_REMOVESELECTED,
        OBJECT_SELECTCHANGE = MsgType.OBJECT_SELECTCHANGE,
        SELECT_OBJECT = MsgType.SELECT_OBJECT,
        TOOLBAR_DROP_CLEARCOMBOX = MsgType.TOOLBAR_DROP_CLEARCOMBOX,
        WORKSPACE_GETDATA = MsgType.WORKSPACE_GETDATA
    }

    /// <summary>Delivers each message to the panels subscribed to its id.</summary>
    public class CWpfMessageCenter
    {
        private readonly Dictionary<MsgType, List<IZwWpfMsg>> mSubscribers = new Dictionary<MsgType, List<IZwWpfMsg>>();

        public void SubscribeMsg(IZwWpfMsg obj, MsgType nId)
        {
            List<IZwWpfMsg> list;
            if (!mSubscribers.TryGetValue(nId, out list))
                mSubscribers[nId] = list = new List<IZwWpfMsg>();
            if (!list.Contains(obj))
                list.Add(obj);
        }

        public void UnSubscribeMsg(IZwWpfMsg obj, MsgType nId)
        {
            List<IZwWpfMsg> list;
            if (mSubscribers.TryGetValue(nId, out list))
                list.Remove(obj);
        }

        /// <summary>Calls OnMessage now: of oTarget alone when it is given, else of every subscriber.</summary>
        public void SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            if (oTarget is IZwWpfMsg)
            {
                (oTarget as IZwWpfMsg).OnMessage(nId, wParam, lParam);
                return;
            }
            List<IZwWpfMsg> list;
            if (!mSubscribers.TryGetValue(nId, out list))
                return;
            foreach (IZwWpfMsg obj in list.ToArray())
                obj.OnMessage(nId, wParam, lParam);
        }

        /// <summary>Sends the message later, from the WPF dispatcher's queue.</summary>
        public void PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => SendMessage(sender, oTarget, nId, wParam, lParam)));
        }
    }

    public class ZwWpfEventArgs : EventArgs
    {
        public ZwWpfEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; set; }
    }

    public enum EnumResourceType
    {
        DefaultTheme = 0,
        ResourceTypeSmile,
        ResourceTypeBitmap,
        IMAGE_T_CADBMPF
    }

    public enum EnumCmdButtonStyle
    {
        eImageOnly = 0,
        eTextOnly,
        eImageAboveText,
        eTextAboveImage
    }

    public enum EnumControlType
    {
        RICONTROL_PANEL = 0,
        StackPanel,
        RibbonToggleButton,
        RibbonSplitButton,
        wet_toggle_btn,
        wet_splitbutton,
        wet_combo,
        wet_spinner
    }

    public enum EnumContextMenu
    {
        CTRLC, CTRLV, CTRLXC, CTRLXV, MARCO, ADDSEPARATOR, ALIAS, CANCEL, COMMAND, COPY, CREATEBUTTON,
        CREATECOMBOBOX, CREATE_CB_BUTTON_V, CREATECUSTOMITEM, CREATEEDIT, CREATEEXPAND, CREATELABEL,
        CREATELISTBUTTON, CREATESLIDER, CREATESPINNER, CREATESPLITBUTTON, CREATESTATUSBAR, EXPAND, EXPORT,
        IMAGE, IMPORT, MACROMANAGER, MARCOMANAGER, NEWBAR, NEWMENUPANEL, NEWSEARCHPANEL, NEWPOPPANEL,
        NEWSPLIT, NEWTAB, PASTE, RELOAD, RESET, TREEVIEW, ZOOMOUT, ZOOMIN, CMDS, DIALOGS, NULL,
        CREATELISTTOOLTIP, CREATEGALLERY, CREATECHECKBOX, CREATELISTCHECKBOX, CREATEOWNERDRAW,
        CREATERADIOBOX, CREATEEXPANDBUTTON, CREATEGROUPSLIST,
        CUI_CMD_APPEARANCE, CUI_CMD_COPY, CUI_CMD_DELETE, CUI_CMD_DUPLICATE_MENU_MACRO_MENU,
        CUI_CMD_LOAD_PARTIAL_CUIX, CUI_CMD_NEW_MENU_MACRO_MENU, CUI_CMD_NULL, CUI_CMD_PASTE,
        CUI_CMD_QUIT_WORKSPACE_DEFINE, CUI_CMD_RENAME, CUI_CMD_RESET_CUIX, CUI_CMD_RESTORE_CUIX,
        CUI_CMD_RIBBONTAB_SELECTORS, CUI_CMD_SAVEAS_PARTIAL_CUIX, CUI_CMD_UNLOAD_PARTIAL_CUIX,
        CUI_CMD_WORKSPACE_DEFINE, CUI_CMD_WORKSPACE_DELETE
    }

    /// <summary>A string or icon library of the host.</summary>
    public interface IResource
    {
        object getResourceString(string sId);
        object getResourceIcon(string sId, System.Drawing.Size size);
        object getResourceBitmap(string sId, System.Drawing.Size size);
    }

    /// <summary>
    /// The host's resource DLLs are Windows-native and are not here. The string libraries answer
    /// each id with the id itself; the icon libraries hold the ids of ZwWpfHelp.G_ImageNames, each
    /// a blank image of the asked size. Any other library gives null.
    /// </summary>
    public class CResourceCenter
    {
        private static readonly string[] StringLibraries = { "SollaTroRes.dll" };
        private static readonly string[] IconLibraries = { "RibbonIconDark.dll", "RibbonIconLight.dll" };

        public IResource CreateResourceLibrary(string sPath, bool bStrings, string sName)
        {
            string file = System.IO.Path.GetFileName(sPath ?? "");
            if (StringLibraries.Contains(file, StringComparer.OrdinalIgnoreCase))
                return new StandInResource(true);
            if (IconLibraries.Contains(file, StringComparer.OrdinalIgnoreCase))
                return new StandInResource(false);
            return null;
        }

        private class StandInResource : IResource
        {
            private readonly bool mStrings;

            public StandInResource(bool bStrings)
            {
                mStrings = bStrings;
            }

            public object getResourceString(string sId)
            {
                return mStrings ? sId : null;
            }

            public object getResourceIcon(string sId, System.Drawing.Size size)
            {
                if (mStrings || !ZwWpfHelp.G_ImageNames.Contains(sId) || size.Width <= 0 || size.Height <= 0)
                    return null;
                BitmapSource blank = BitmapSource.Create(size.Width, size.Height, 96, 96, PixelFormats.Bgra32, null,
                    new byte[size.Width * size.Height * 4], size.Width * 4);
                blank.Freeze();
                return blank;
            }

            public object getResourceBitmap(string sId, System.Drawing.Size size)
            {
                return getResourceIcon(sId, size);
            }
        }
    }

    public static class ZwWpfHelp
    {
        public static CWpfMessageCenter m_MsgCenter = new CWpfMessageCenter();
        public static CResourceCenter m_ResCenter = new CResourceCenter();
        public static object G_TempImage = null;

        /// <summary>The program's path: the host's executable, here this process's.</summary>
        public static string m_sZcadProgramPath = AppDomain.CurrentDomain.BaseDirectory;

        public static System.Drawing.Color mRibbonMenuBkgColor = System.Drawing.Color.FromArgb(66, 75, 86);
        public static System.Drawing.Color mRibbonMenuBorderBkgColor = System.Drawing.Color.FromArgb(110, 117, 125);
        public static System.Drawing.Color mRibbonMenuForgColor = System.Drawing.Color.FromArgb(255, 255, 255);
        public static System.Drawing.Color mRibbonMenuSelectedBkgColor = System.Drawing.Color.FromArgb(82, 92, 103);

        /// <summary>The icon ids that the host's icon libraries hold.</summary>
        public static List<string> G_ImageNames = new List<string>
        {
            "ZWRC_ACC_ACTIVE", "ZWRC_ACC_NOTACTIVE", "ZWRC_ACC_NOTSIGNED", "ZWRC_ADCENTER", "ZWRC_COLORS",
            "ZWRC_COMMANDLINE", "ZWRC_COMMANDLINES", "ZWRC_CUIDBCLICK1", "ZWRC_CUIDBCLICK2", "ZWRC_CUIFILE",
            "ZWRC_CUIITEM", "ZWRC_CUILISPFILE1", "ZWRC_CUILISPFILE2", "ZWRC_CUIMENU1", "ZWRC_CUIMENU2",
            "ZWRC_CUIMOUSEBTN1", "ZWRC_CUIMOUSEBTN2", "ZWRC_CUIPANEL", "ZWRC_CUIQMENU1", "ZWRC_CUIQMENU2",
            "ZWRC_CUIQPROP", "ZWRC_CUISHORTKEY1", "ZWRC_CUISHORTKEY2", "ZWRC_CUISHORTKEY3", "ZWRC_CUISHORTKEY4",
            "ZWRC_CUISHORTKEY5", "ZWRC_CUITOOLBAR1", "ZWRC_CUITOOLBAR2", "ZWRC_FIELDDISPLAY", "ZWRC_HELP",
            "ZWRC_LAYERS", "ZWRC_LINESTYLE", "ZWRC_LINEWEIGHT", "ZWRC_MODIFY", "ZWRC_NEW", "ZWRC_OPEN",
            "ZWRC_PREVIEW", "ZWRC_PRINT", "ZWRC_PROPERTIES", "ZWRC_QAT", "ZWRC_QATITEM", "ZWRC_QUICKCALC",
            "ZWRC_REDO", "ZWRC_RIBBON", "ZWRC_RIBBONCONTEXTITEM", "ZWRC_RIBBONDIALAUNCH", "ZWRC_RIBBONPANEL",
            "ZWRC_RIBBONPANELITEM", "ZWRC_RIBBONTAB", "ZWRC_RIBBONTABITEM", "ZWRC_SAVE", "ZWRC_SAVEAS",
            "ZWRC_SMOOTH", "ZWRC_TB_SMILEY", "ZWRC_TEXTFIND", "ZWRC_TPALETTE", "ZWRC_UNDO", "ZWRC_WORKSPACE",
            "ZWRC_WORKSPACEITEM", "ZWRC_ZWCAD"
        };

        public static EnumCmdButtonStyle String2ButtonStyle(string sStyle)
        {
            EnumCmdButtonStyle eStyle;
            if (!string.IsNullOrEmpty(sStyle) && Enum.TryParse("e" + sStyle, true, out eStyle))
                return eStyle;
            return EnumCmdButtonStyle.eImageOnly;
        }

        public static T FindVisualParent<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null)
            {
                obj = VisualTreeHelper.GetParent(obj);
                if (obj is T)
                    return (T)obj;
            }
            return null;
        }
    }

    /// <summary>The host's window messages. No user32 on this machine: posting is a plain stand-in.</summary>
    public static class Win32
    {
        public const int WM_HELP = 0x0053;

        /// <summary>
        /// Posts nothing and returns true for any non-zero handle. The user32 PostMessage puts the
        /// message in the window's queue and fails when the handle names no window.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return hWnd != IntPtr.Zero;
        }
    }

    /// <summary>A frame element built for a customization object.</summary>
    public interface IWPFElement
    {
        FrameworkElement FrameworkElm { get; }
    }

    /// <summary>A small toggle button for the image list; raises IsCheckedChangeEvent when checked.</summary>
    public class CUIToggleButton : ToggleButton
    {
        public delegate void IsCheckedChangeHandle(object sender, ZwWpfEventArgs e);
        public event IsCheckedChangeHandle IsCheckedChangeEvent;
        private readonly System.Windows.Controls.Image mImage = new System.Windows.Controls.Image { Stretch = Stretch.None };

        public CUIToggleButton()
        {
            Content = mImage;
            Checked += OnChecked;
        }

        public bool IsSmall
        {
            get { return Width == 24; }
            set { Width = Height = value ? 24 : 40; }
        }

        public ImageSource SmallImageSource
        {
            get { return mImage.Source; }
            set { mImage.Source = value; }
        }

        public object objData { get; set; }

        public void UnInit()
        {
            Checked -= OnChecked;
            IsCheckedChangeEvent = null;
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            if (IsCheckedChangeEvent != null)
                IsCheckedChangeEvent(this, new ZwWpfEventArgs(objData));
        }
    }

    public class LineWeightInfo
    {
        public IntPtr hBitmap { get; set; }
        public string LWName { get; set; }
        public override string ToString() { return LWName; }
    }

    public class LineTypeInfo
    {
        public IntPtr hBitmap { get; set; }
        public string LtypeName { get; set; }
        public override string ToString() { return LtypeName; }
    }

    public class FontMetaInfo
    {
        public IntPtr bmpHandle { get; set; }
        public string sName { get; set; }
        public override string ToString() { return sName; }
    }

    public class LayerInfo
    {
        public bool IsFrozen { get; set; }
        public bool IsSwitchOn { get; set; }
        public bool IsLocked { get; set; }
        public bool IsLayFrozen { get; set; }
        public bool IsModified { get; set; }
        public Color LayerColor { get; set; }
        public string LayerName { get; set; }
    }

    public class LayerMetaInfo
    {
        public string ColorName { get; set; }
        public override string ToString() { return ColorName; }
    }

    public class UCSInfo
    {
        public string szUcsName { get; set; }
        public override string ToString() { return szUcsName; }
    }

    public class VisualStyleInfo
    {
        public string sName { get; set; }
        public override string ToString() { return sName; }
    }

    public class ZwViewListInfo
    {
        public string ViewName { get; set; }
        public override string ToString() { return ViewName; }
    }
}
