/*
 * A WinForms dialog that hosts the WPF CuiSearch control in an ElementHost filling its client
 * area. Saved search records are restored on Load and stored on FormClosing. SetSource passes the
 * chosen index on to the control. The control's cancel event sets DialogResult to Cancel, which
 * closes the form when it was shown modally.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace SollaTro
{
    public partial class ZwFrmSearch : Form
    {
        System.Windows.Forms.Integration.ElementHost m_host = new System.Windows.Forms.Integration.ElementHost();
        CuiSearch m_wnd = new CuiSearch();
        /// <summary>
        /// Stays -1 until SetSource is called.
        /// </summary>
        int m_nIndex = -1;
        public ZwFrmSearch()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.m_host.Dock = DockStyle.Fill;
            this.Controls.Add(m_host);
            m_wnd.InitializeComponent();
            // The WPF control is initialised before it is attached to the host, so its XAML
            // content already exists when the form lays it out.
            this.m_host.Child = m_wnd;
            this.Text = CuiResourceUtil.GetString("ID_RB3453");
            this.Load += new EventHandler(ZwFrmSearch_Load);
            this.FormClosing += new FormClosingEventHandler(ZwFrmSearch_FormClosing);
            this.m_wnd.CuiSearchCancelEvent += new CuiSearch.CuiSearchCancelHandle(m_wnd_CuiSearchCancelEvent);
        }

        void ZwFrmSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.m_wnd.StoreSearchRecords();
        }

        void ZwFrmSearch_Load(object sender, EventArgs e)
        {
            this.m_wnd.RestoreSearchRecords();
        }

        public void SetSource(int nIndex)
        {
            m_nIndex = nIndex;
            m_wnd.Init(m_nIndex);
        }

        void m_wnd_CuiSearchCancelEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
