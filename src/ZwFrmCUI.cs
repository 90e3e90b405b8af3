/*
 * Hosts the WPF customization window inside a Windows Forms dialog through an ElementHost and
 * manages how it closes. The constructor builds the host, sizes the form from the screen's working
 * area and listens for the window's end event; Init must then pass in the parent window handle,
 * the command type and the manager. On closing, unsaved changes are confirmed through an exit
 * dialog, the WPF window is torn down and a message is posted to the parent frame. The end event
 * marks the window as saved so that closing skips the prompt, and F1 help requests go to the
 * application's help.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZwRibbonBase;
using ZwSoft.ZwCAD.ApplicationServices;

namespace SollaTro
{
    public class ZwFrmCUI : Form
    {
        private System.Windows.Forms.Integration.ElementHost m_host = new System.Windows.Forms.Integration.ElementHost();
        private CuiMainWnd m_wnd = new CuiMainWnd();
        protected IntPtr mHwndParent = IntPtr.Zero;
        /// <summary>
        /// Reflects the hosted window's modified flag; UnInit uses it to decide whether to refresh
        /// the UI.
        /// </summary>
        public bool bModified
        {
            get
            {
                return m_wnd.Modified;
            }
        }
        public IntPtr ParentHwnd
        {
            get
            {
                return mHwndParent;
            }
            set
            {
                mHwndParent = value;
            }
        }
        /// <summary>
        /// Set to 60% of the working-area width and 80% of its height; the form's MinimumSize is
        /// set separately in InitializeComponent.
        /// </summary>
        public int m_minWidth;
        public int m_minHeight;
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // ZwFrmCUI
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 762);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(800, 800);
            this.Name = "ZwFrmCUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZwFrmCUI";
            this.Load += new System.EventHandler(this.ZwFrmCUI_Load);
            this.ResumeLayout(false);
        }

        #endregion
        public ZwFrmCUI(IntPtr hWndParent): base()
        {
            InitializeComponent();
            mHwndParent = hWndParent;
            ShowInTaskbar = false;
            m_host.Dock = DockStyle.Fill;
            this.Controls.Add(m_host);
            m_wnd.InitializeComponent();
            m_host.Child = m_wnd;
            this.Text = CuiResourceUtil.GetString("ID_CUI3552");

            FormClosing += new FormClosingEventHandler(ZwFrmCUI_FormClosing);
            m_wnd.CuiWindowEndEvent += new CuiMainWnd.CuiWindowEndHandle(m_wnd_CuiWindowEndEvent);
            // The form is sized from the working area of its own screen: for a 1920x1040 area it
            // starts 1152 wide and 940 tall.
            Rectangle rect = Screen.GetWorkingArea(this);
            Width = Convert.ToInt32(rect.Width * 0.6);
            Height = rect.Height - 100;
            MinimizeBox = false;
            m_minWidth = Convert.ToInt32(SystemInformation.WorkingArea.Width * 0.6);
            m_minHeight = Convert.ToInt32(SystemInformation.WorkingArea.Height * 0.8);
            StartPosition = FormStartPosition.CenterParent;
        }
        public void updateStyle()
        {
            System.Drawing.Color bkg = System.Drawing.Color.FromArgb(66,75,86);
            this.BackColor = bkg;
            m_wnd.updateStyle();            
        }
        public void updateUI()
        {
            m_wnd.updateUI();
        }
        private void ZwFrmCUI_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When changes are unsaved, Yes tears down the window and closes with a Cancel result, and
        /// No cancels the close; any other answer goes on to closing the image file with no
        /// teardown. Every close that is not cancelled ends by closing the image file.
        /// </summary>
        void ZwFrmCUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (false == m_wnd.Saved)
            {  
                ZwFrmExit exitform = new ZwFrmExit();
                DialogResult result = exitform.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.Cancel;
                    UnInit();
                    ZwRibbonBase.Win32.PostMessage(m_wnd.MainFrameHwnd, 2432, 0, 0); 
                }
                else if (result == DialogResult.No)
                {
                    this.DialogResult = DialogResult.None;
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                UnInit();
                ZwRibbonBase.Win32.PostMessage(m_wnd.MainFrameHwnd, 2432, 0, 0); 
            }
            m_wnd.closeImageFile();
        }

        public void Init(Manager mManager, int commandtype)
        {
            // ParentHwnd must be set before Init, because it is copied into the window here and is
            // later the target of the message posted on close.
            m_wnd.MainFrameHwnd = ParentHwnd;
            m_wnd.CommandType = commandtype;
            m_wnd.InitData(mManager);
            m_wnd.Focus();
            if (ZwRibbonControls.CuiRibbon.wrapperObj != null)
            {
                ZcUd.DbResourceUtil.SetOemProductName(ZwRibbonControls.CuiRibbon.wrapperObj.getOemProductName());
            }
        }
        /// <summary>
        /// The UI is refreshed only when something was modified, and always before the hosted
        /// window is released.
        /// </summary>
        public void UnInit()
        {
            if (bModified)
            {
                updateUI();
            }
            m_wnd.UnInit();
        }
        /// <summary>
        /// The event data is a boolean: true closes with OK and false with Cancel. The window is
        /// marked saved first, so FormClosing skips the unsaved-changes prompt.
        /// </summary>
        void m_wnd_CuiWindowEndEvent(object sender, ZwWpfEventArgs e)
        {
            bool bLoad = (bool)e.Data;
            if (bLoad)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
            m_wnd.Saved = true;
            Close();

        }
        /// <summary>
        /// WM_HELP is intercepted and answered with the application's help, so the base form never
        /// handles it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)Win32.WM_HELP)
            {
                ZwSoft.ZwCAD.ApplicationServices.Application.InvokeHelp(null,null);
                return;
            }
            base.WndProc(ref m);
        }
    }
}
