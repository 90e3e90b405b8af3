/*
 * Combines a framework element and a context-menu kind into a MenuCommand whose Execute switches
 * on the kind. Only the appearance kind acts: it shows a multi-select file dialog filtered to BMP
 * and ICO files. The null kind and every other kind do nothing.
 */
using System.Windows;

namespace SollaTro
{
    /// <summary>
    /// UI定制Ribbon Tab页菜单命令
    /// </summary>
    public class ZwFrameWorkContextMenuCommand : MenuCommand
    {
        /// <summary>
        /// 菜单命令引擎
        /// </summary>
        private ZwRibbonBase.EnumContextMenu m_MenuCommand;
        /// <summary>
        /// UI定制Ribbon Tab页包含对象
        /// </summary>
        private FrameworkElement m_obj;

        /// <summary>
        /// 消息引擎
        /// </summary>
        private ZwRibbonBase.CWpfMessageCenter m_MsgCenter = ZwRibbonBase.ZwWpfHelp.m_MsgCenter;

        public ZwFrameWorkContextMenuCommand(FrameworkElement obj,ZwRibbonBase.EnumContextMenu eCmd)
        {
            this.m_obj = obj;
            this.m_MenuCommand = eCmd;
        }

        /// <summary>
        /// 命令执行
        /// </summary>
        /// <param name="parameter">命令参数</param>
        override public void Execute(object parameter)
        {
            // A null element makes every kind a no-op, including kinds that would not use it.
            if (null == this.m_obj)
            {
                return;
            }

            switch (this.m_MenuCommand)
            {
                case ZwRibbonBase.EnumContextMenu.CUI_CMD_APPEARANCE:
                    // The filter string alternates label and pattern, which gives two choices in
                    // the dialog: BMP files or ICO files.
                    System.Windows.Forms.OpenFileDialog openDlg = new System.Windows.Forms.OpenFileDialog()
                    {
                        Filter = "BMP|*.bmp|ICON|*.ico",
                        AutoUpgradeEnabled = true,
                        Multiselect = true,
                        AddExtension = true,
                    };

                    openDlg.ShowDialog();

                    break;

                case ZwRibbonBase.EnumContextMenu.CUI_CMD_NULL:
                    break;

                default:
                    break;
            }
        }
  
    }
}
