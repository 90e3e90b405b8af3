/*
 * Builds in code a fixed-size, centred modal WinForms dialog that asks whether to close an unsaved
 * customisation window. The only results it yields are Yes and No. The label and button texts come
 * from resource ids, and the layout uses fixed pixel bounds in a 360 by 110 client area.
 */
using System.Windows.Forms;

namespace SollaTro
{
    /// <summary>
    /// 关闭未保存的定制窗口时询问：是，不保存关闭；否，继续编辑
    /// </summary>
    public class ZwFrmExit : Form
    {
        public ZwFrmExit()
        {
            this.Text = CuiResourceUtil.GetString("ID_CUI3552");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new System.Drawing.Size(360, 110);

            Label labMessage = new Label();
            labMessage.Text = CuiResourceUtil.GetString("ID_CUI3817");
            labMessage.SetBounds(12, 12, 336, 50);

            Button btnYes = new Button();
            btnYes.Text = CuiResourceUtil.GetString("ID_CUI3818");
            btnYes.DialogResult = DialogResult.Yes;
            btnYes.SetBounds(192, 72, 75, 25);

            Button btnNo = new Button();
            btnNo.Text = CuiResourceUtil.GetString("ID_CUI3819");
            btnNo.DialogResult = DialogResult.No;
            btnNo.SetBounds(273, 72, 75, 25);

            this.Controls.AddRange(new Control[] { labMessage, btnYes, btnNo });
            // Enter and Esc both answer No; only clicking Yes returns Yes.
            this.AcceptButton = btnNo;
            this.CancelButton = btnNo;
            this.FormClosing += new FormClosingEventHandler(ZwFrmExit_FormClosing);
        }

        /// <summary>
        /// 只回答是或否：以其它方式关闭（标题栏关闭、Alt+F4）即为否
        /// </summary>
        void ZwFrmExit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result other than Yes, including one left by a title-bar close, is overwritten
            // with No before the form closes.
            if (this.DialogResult != DialogResult.Yes)
                this.DialogResult = DialogResult.No;
        }
    }
}
