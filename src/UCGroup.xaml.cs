/*
 * A WPF user control that previews a ribbon panel. SetData turns the object it is given into a
 * RibbonPanelSource, clears the stack panel and has a UiCreator with a preview element factory
 * build the panel's controls into it, then applies the ribbon menu colors to the border. The
 * constructor subscribes to two message types on the shared message center, and UnInit removes
 * both subscriptions. The last object passed to SetData is kept so that an update message can
 * rebuild the preview and a selection message can carry it.
 */
using System.Windows;
using System.Windows.Controls;
using SollaTro;
using ZcUd;
using ZwRibbonBase;

namespace SollaTro{
    /// <summary>
    /// UCGroup.xaml 的交互逻辑
    /// </summary>
    public partial class UCGroup : UserControlBase, IZwWpfMsg
    {
        string m_BtnImageString = string.Empty;
        /// <summary>
        /// The message center is shared through ZwWpfHelp, so subscriptions and messages from this
        /// control go through the same hub as the rest of the ribbon UI.
        /// </summary>
        ZwRibbonBase.CWpfMessageCenter m_MsgCenter = ZwRibbonBase.ZwWpfHelp.m_MsgCenter;
        private const string STRING_GROUP = "Panel Preview";

        /// <summary>
        /// Holds the raw object last given to SetData, before it is resolved, so a rebuild resolves
        /// it again.
        /// </summary>
        private object mTmpObj;

        public UCGroup()
        {
            this.InitializeComponent();
            this.Init();
            // From here until UnInit runs, OnMessage is called for these two message types.
            m_MsgCenter.SubscribeMsg(this, MsgType.RIMESSAGE_UPDATE_MENU_BUTTON);
            m_MsgCenter.SubscribeMsg(this, MsgType.RIXML_UPDATE_UI);
        }

        public void updateStyle()
        {
            // FromRgb takes only R, G and B, so both brushes are fully opaque whatever alpha the
            // source colors have.
            System.Windows.Media.Color rMenuBkgColor = System.Windows.Media.Color.FromRgb(ZwRibbonBase.ZwWpfHelp.mRibbonMenuBkgColor.R, ZwRibbonBase.ZwWpfHelp.mRibbonMenuBkgColor.G, ZwRibbonBase.ZwWpfHelp.mRibbonMenuBkgColor.B);
            System.Windows.Media.Color rmenuBdrBkgColor = System.Windows.Media.Color.FromRgb(ZwRibbonBase.ZwWpfHelp.mRibbonMenuBorderBkgColor.R, ZwRibbonBase.ZwWpfHelp.mRibbonMenuBorderBkgColor.G, ZwRibbonBase.ZwWpfHelp.mRibbonMenuBorderBkgColor.B);
            System.Windows.Media.Brush bkgBrus = new System.Windows.Media.SolidColorBrush(rMenuBkgColor);
            System.Windows.Media.Brush bdrBkgBraus = new System.Windows.Media.SolidColorBrush(rmenuBdrBkgColor);

            BD.Background = bkgBrus;
            BD.BorderBrush = bdrBkgBraus;
        }

        public void UnInit()
        {
            m_MsgCenter.UnSubscribeMsg(this, MsgType.RIMESSAGE_UPDATE_MENU_BUTTON);
            m_MsgCenter.UnSubscribeMsg(this, MsgType.RIXML_UPDATE_UI);
        }

        private void Init()
        {
            CmdBtn.Content = CuiResourceUtil.GetString("ID_CUI3003");
            CmdBtn.HorizontalContentAlignment = HorizontalAlignment.Left;
            MenuItem appearance = new MenuItem();
            appearance.Header = CuiResourceUtil.GetString(CuiUCHelp.G_CmdString_Map[EnumContextMenu.CUI_CMD_APPEARANCE]);
            // The Appearance command is bound to stackOwner, the stack panel that holds the
            // preview.
            appearance.Command = new ZwFrameWorkContextMenuCommand(stackOwner, EnumContextMenu.CUI_CMD_APPEARANCE);
            BD.ContextMenu = new ContextMenu();
            BD.ContextMenu.Items.Add(appearance);
        }

        public void SetData(object Data)
        {
            // The panel is cleared before the data is checked, so data that resolves to no panel
            // source leaves an empty preview.
            stackOwner.Children.Clear();

            mTmpObj = Data;
            RibbonPanelSource panelSource = null;
            // Three kinds of data are accepted. A reference is looked up by PanelId in its
            // Database and stays null if that database is null. Any other type shows nothing.
            if (Data is RibbonPanelSource)
            {
                panelSource = (Data as RibbonPanelSource);
            }
            else if (Data is RibbonPanelSourceReference)
            {
                RibbonPanelSourceReference panelSourceReference = (Data as RibbonPanelSourceReference);
                Database dataBase = panelSourceReference.Database;
                if (dataBase != null)
                {
                    panelSource = dataBase.GetRibbonPanelSource(panelSourceReference.PanelId);
                }
            }
            else if (Data is ICuiRibbonPanelSourceChildren)
            {
                panelSource = (Data as ICuiRibbonPanelSourceChildren).RibbonPanelSource;
            }
            if (panelSource != null)
            {
                string uID = panelSource.UID;
                // The root element wraps stackOwner, so the controls the creator builds are placed
                // in this control's stack panel.
                PanelWpfElement element = new PanelWpfElement(uID, EnumControlType.RICONTROL_PANEL, null, stackOwner);
                element.Data = panelSource;
                UiCreator creator = new UiCreator(panelSource.Database.DatabaseSetContext);
                creator.ControlFactory = new PanelPreviewElementFactory();
                creator.CreatePanels(element, panelSource);
                // Style is applied only after the controls exist, so the new controls receive it.
                element.updateUIStyle();
                updateStyle();
            }
        }

        void ClearItems(StackPanel stack)
        {
            foreach (FrameworkElement element in stack.Children)
            {
                if (element is StackPanel)
                {
                    ClearItems(element as StackPanel);
                }
                else if (element is ZwRibbonControls.CUIControls.CUICustomToggleButton)
                {
                    (element as ZwRibbonControls.CUIControls.CUICustomToggleButton).IsCheckedChangeEvent -= cBtn_IsCheckedChangeEvent;
                    (element as ZwRibbonControls.CUIControls.CUICustomToggleButton).UnRegistMSG();
                }
            }
        }

        void cBtn_IsCheckedChangeEvent(object sender, ZwWpfEventArgs e)
        {
            // Reports the toggled control as wParam and the stored panel data as lParam.
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(sender, null, MsgType.RIMESSAGE_SELECTED, sender, mTmpObj);
        }

        public void SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void OnMessage(MsgType nId, object wParam, object lParam)
        {
            switch (nId)
            {
                case MsgType.RIMESSAGE_UPDATE_MENU_BUTTON:
                    // A wParam that is not a string is ignored, and the previous value is kept.
                    if (wParam is string)
                    {
                        m_BtnImageString = wParam.ToString();
                    }
                    break;
                case MsgType.RIXML_UPDATE_UI:
                    // A hidden control skips the rebuild and keeps its old preview until SetData
                    // is called again.
                    if (this.Visibility == Visibility.Visible)
                    {
                        this.SetData(mTmpObj);
                    }
                    break;
            }
        }
    }
}
