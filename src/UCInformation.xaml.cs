/*
 * Shows the title and text of an ICuiInformation item that arrives in an INFORMATION_SET message
 * from the shared message center. Init subscribes to that one id and UnInit removes it.
 * updateStyle applies a dark colour scheme, and a left click on the panel's own background gives
 * the panel keyboard focus.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ZwRibbonBase;
using ZcUd;

namespace SollaTro
{
    /// <summary>
    /// UCInformation.xaml 的交互逻辑
    /// </summary>
    public partial class UCInformation : UserControlBase, ZwRibbonBase.IZwWpfMsg
    {
        const string STRING_INFORMATION = "Information";

        /// <summary>
        /// The same static message center used by UCProperty.
        /// </summary>
        CWpfMessageCenter m_MsgCenter = ZwWpfHelp.m_MsgCenter;
        public UCInformation()
        {
            // Init must follow InitializeComponent because it writes to BtnLabel.
            InitializeComponent();
            Init();
            this.MouseLeftButtonDown += new MouseButtonEventHandler(UCInformation_MouseLeftButtonDown);
        }


        /// <summary>
        /// Fills the control, its border, its label and both text blocks with dark grey (66,75,86),
        /// draws the border in a lighter grey (110,117,125) and sets all text to white. The colour
        /// values are fixed in code.
        /// </summary>
        public void updateStyle()
        {
            System.Windows.Media.Color fillerColor = System.Windows.Media.Color.FromRgb(66, 75, 86);
            System.Windows.Media.Color fillerInnerColor = System.Windows.Media.Color.FromRgb(110, 117, 125);
            System.Windows.Media.Color foreColor = System.Windows.Media.Color.FromRgb(255, 255, 255);

            // brushes:
            System.Windows.Media.Brush fillerBrush = new System.Windows.Media.SolidColorBrush(fillerColor);
            System.Windows.Media.Brush fillerInnerBrush = new System.Windows.Media.SolidColorBrush(fillerInnerColor);
            System.Windows.Media.Brush foreBrush = new System.Windows.Media.SolidColorBrush(foreColor);

            this.Background = fillerBrush;

            frmBD.Background = fillerBrush;
            frmBD.BorderBrush = fillerInnerBrush;

            this.BtnLabel.Background = fillerBrush;
            this.BtnLabel.Foreground = foreBrush;

            this.TxtInfoTitle.Background = fillerBrush;
            this.TxtInfoTitle.Foreground = foreBrush;

            this.TxtInfo.Background = fillerBrush;
            this.TxtInfo.Foreground = foreBrush;
        }

        void UCInformation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only clicks whose Source is the panel itself take focus. A click that started on the
            // label or a text block has that child as its Source.
            if (e.Source.Equals(this))
            {
                this.Focus();
            }
        }



        #region 实现成员
        /// <summary>
        /// Sets the header text from resources and subscribes only to INFORMATION_SET.
        /// </summary>
        private void Init()
        {
            BtnLabel.Content = CuiResourceUtil.GetString("ID_CUI3498");
            BtnLabel.HorizontalContentAlignment = HorizontalAlignment.Left;
            m_MsgCenter.SubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.INFORMATION_SET);
        }

        /// <summary>
        /// Must remove the same id that Init subscribes to.
        /// </summary>
        public void UnInit()
        {
            m_MsgCenter.UnSubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.INFORMATION_SET);
        }
        #endregion


        #region 自定义消息
        /// <summary>
        /// 实现消息映射
        /// </summary>
        public void OnMessage(ZwRibbonBase.MsgType nId, object wParam, object lParam)
        {
            // Any message other than INFORMATION_SET is ignored.
            switch (nId)
            {
               
                case (MsgType)(ZwRibbonBase.eRibbonMsg.INFORMATION_SET):
                    {
                        // A payload that is not an ICuiInformation leaves the current text as it
                        // is. A valid payload first clears both text blocks, so a null title or
                        // body shows as blank.
                        if (wParam is ICuiInformation)
                        {
                            TxtInfoTitle.Text = null;
                            TxtInfo.Text = null;
                            ICuiInformation info = wParam as ICuiInformation;
                            if (null != info)
                            {
                                this.TxtInfoTitle.Text = info.InfoTitle;
                                this.TxtInfo.Text = info.Information;
                            }
                        }
                    }
                    break;
 
                default:
                    break;
            }
        }

        /// <summary>
        /// SendMessage and PostMessage pass their arguments unchanged to the shared message center.
        /// </summary>
        public void SendMessage(object sender, object oTarget, ZwRibbonBase.MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void PostMessage(object sender, object oTarget, ZwRibbonBase.MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
        }
        #endregion

 
    }
}
