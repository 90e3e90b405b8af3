/*
 * Hosts a command button and an image sub-control inside a styled frame and connects both to the
 * parent customization window. The constructor subscribes to selection messages from the shared
 * message center, so UnInit must be called to unsubscribe and to release the image sub-control.
 * Init supplies the parent window and the localized button text and passes the parent on to the
 * image control. SendMessage and PostMessage relay to the shared center, and OnMessage takes no
 * action.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZcUd;
using ZwRibbonBase;
using ZwSoft.ZwCAD.ApplicationServices;

namespace SollaTro
{
    /// <summary>
    /// UCButtonImage.xaml 的交互逻辑
    /// </summary>
    public partial class UCButtonImage : UserControlBase, IZwWpfMsg
    {
        const string STRING_BUTTONIMAGE = "Button Image";
        private CuiMainWnd mParentForm = null;
        /// <summary>
        /// Shared message center instance; every subscription made here must be undone through this
        /// same object in UnInit.
        /// </summary>
        private CWpfMessageCenter m_MsgCenter = ZwWpfHelp.m_MsgCenter;
        public UCButtonImage()
        {
            InitializeComponent();
            m_MsgCenter.SubscribeMsg(this, MsgType.CuiSelectBaseObject);
        }
        /// <summary>
        /// Applies a fixed dark palette: the frame, grid and button share one background brush, the
        /// frame gets a lighter border, the button text is white, and the image control copies this
        /// control's own background.
        /// </summary>
        public void updateStyle()
        {
             System.Windows.Media.Color bkg = System.Windows.Media.Color.FromRgb(66,75,86);
            System.Windows.Media.Color border = System.Windows.Media.Color.FromRgb(110,117,125);
            System.Windows.Media.Color foreColor = System.Windows.Media.Color.FromRgb(255,255,255);
            
            System.Windows.Media.Brush bkgBkg = new System.Windows.Media.SolidColorBrush(bkg);
            System.Windows.Media.Brush bkgBorder = new System.Windows.Media.SolidColorBrush(border);
            System.Windows.Media.Brush foreForegourd = new System.Windows.Media.SolidColorBrush(foreColor);
            
           
            this.frmBD.Background= bkgBkg;
            this.frmBD.BorderBrush= bkgBorder ;
            this.gridBtnImage.Background = bkgBkg;
            this.CmdBtn.Background = bkgBkg;
            this.CmdBtn.Foreground = foreForegourd;
            this.imageCtl.Background = this.Background;
        }
        public void UnInit()
        {
            m_MsgCenter.UnSubscribeMsg(this, MsgType.CuiSelectBaseObject);
            imageCtl.UnInit();

        }
        /// <summary>
        /// Must run before use; it records the parent window and hands it to the image sub-control
        /// so both reach the same edit state.
        /// </summary>
        public void Init(CuiMainWnd pParent)
        {
            mParentForm = pParent;

            CmdBtn.Content = CuiResourceUtil.GetString("ID_CUI3496");
            CmdBtn.HorizontalContentAlignment = HorizontalAlignment.Left;

            imageCtl.Init(pParent);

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
        }
    }
}
