/*
 * A WPF control that opens the CUI window through the shared message center instead of directly.
 * excuteCuiCommand stores the parent window handle, subscribes to EXECCUICOMMAND and posts that
 * message with the text "CUI" and the command type. When OnMessage receives it, a ZwFrmCUI is
 * built for the stored handle, initialised with the manager and that index, styled and shown as a
 * modeless dialog. Failures while creating or showing the window are logged and not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SollaTro;
using ZwRibbonBase;
using ZwRibbonControls;
using EvnoTec.Controls.ZwRibbon;
using EvnoTec.ZwCAD.ApplicationServices;

namespace SollaTro
{
    /// <summary>
    /// Interaction logic for CuiLauncher.xaml
    /// </summary>
    public partial class CuiLauncher : UserControl, IZwWpfMsg
    {
        private CWpfMessageCenter m_MsgCenter = ZwWpfHelp.m_MsgCenter;
        /// <summary>
        /// The parent handle for the next ZwFrmCUI. It stays zero until excuteCuiCommand runs.
        /// </summary>
        IntPtr mhWndParent = IntPtr.Zero;
        CuiResourceUtil mCuiResUtil = new CuiResourceUtil(Manager.GetManager().ProductLocaleIdString);
        public CuiLauncher()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The finalizer repeats unInit, so the EXECCUICOMMAND subscription is dropped at
        /// collection time at the latest.
        /// </summary>
        ~CuiLauncher()
        {
            unInit();
        }

        public void init()
        {
            m_MsgCenter.SubscribeMsg(this, MsgType.EXECCUICOMMAND);
        }

        public void unInit()
        {
            m_MsgCenter.UnSubscribeMsg(this, MsgType.EXECCUICOMMAND);
        }

        public void excuteCuiCommand(IntPtr hWndParent, int commandtype)
        {
            mhWndParent = hWndParent;
            // The subscription happens on every call, right before posting, so this control is
            // listening when its own message is handled.
            init();
            m_MsgCenter.PostMessage(null,null,MsgType.EXECCUICOMMAND,"CUI",commandtype);
        }

        #region IZwWpfMsg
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
                case MsgType.EXECCUICOMMAND:
                    if (wParam == null)
                        return;
                    // The command name is matched case-insensitively, so "cui" also opens the
                    // window. Any other string is ignored.
                    String strCommand = System.Convert.ToString(wParam);
                    if (!String.IsNullOrEmpty(strCommand))
                        if (String.Compare(strCommand, "CUI", true) == 0)
                        {
                            try
                            {
                                var frmCui = new ZwFrmCUI(mhWndParent);
                                // lParam must be a boxed int. It carries the command type posted
                                // by excuteCuiCommand and becomes the index passed to Init.
                                var nIndex = (int)lParam;
                                frmCui.Init(Manager.GetManager(), nIndex);
                                frmCui.updateStyle();
                                EvnoTec.ZwCAD.ApplicationServices.Application.ShowModelessDialog(frmCui);
                            }
                            catch (System.Exception ex)
                            {
                                // The logged text is the fixed prefix followed by the full
                                // exception text. No window is shown in this case.
                                if (ex != null)
                                {
                                    string strExceptionMessage = "Creator CUI window:";
                                    string strExceptionMsg = ex.ToString();
                                    if (!String.IsNullOrEmpty(strExceptionMsg))
                                        strExceptionMessage += strExceptionMsg;
                                    CuiRibbon.recordRibbonException(strExceptionMessage);
                                }
                            }

                        }

                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
