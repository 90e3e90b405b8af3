/*
 * Implements list-box context menu actions for the customization dialog as CuiObjectMenuCommand
 * subclasses. A shared base sets each item's Header from a localized string looked up through a
 * per-menu-kind key map. Most subclasses then replace that Header with their own resource string.
 * New, rename, duplicate and delete check that the parameter is a ListBoxItem and hand it to a
 * UCCommand window. Copy instead stores the entry's CuiObject in a shared static slot for a later
 * paste. Every CanExecute here returns true.
 */
using System.Windows.Forms;
using System.Text;
using ZcUd;
using System.Windows.Controls;
using System.Windows;

namespace SollaTro
{
    public class CuiDlgMenuCmdBase:ZcUd.CuiObjectMenuCommand
    {
        public CuiDlgMenuCmdBase( ZwRibbonBase.EnumContextMenu eSource)
        {
            // The map turns the menu kind into a resource key. If the resource lookup returns
            // null, the key string itself becomes the header text.
            string strBuffer = CuiResourceUtil.GetString(CuiUCHelp.G_CmdString_Map[ eSource]);

            this.Header = ((null == strBuffer)? CuiUCHelp.G_CmdString_Map[ eSource] : strBuffer );
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The base action does nothing and reports success; each subclass overrides it.
        /// </summary>
        public override bool Execute(object parameter)
        {
            return true;
        }
    }

    /// <summary>
    /// 将新建菜单宏菜单添加进部分CUIX文件
    /// </summary>
    public class CmdNewMenuMacroMenuCmd : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 宏菜单创建管理器
        /// </summary>
        private UCCommand ucCommand = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CmdNewMenuMacroMenuCmd(UCCommand cmdWnd) : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_NEW_MENU_MACRO_MENU)
        {
            // 创建菜单宏菜单
            this.Header = CuiResourceUtil.GetString("ID_CUI3452");

            // The window reference may be null; Execute then returns false instead of acting.
            this.ucCommand = cmdWnd;
            
        }

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            // Each guard returns false, so a rejected parameter reads the same to the caller as a
            // failure reported by the window.
            if (parameter == null)
                return false;

            if (!(parameter is ListBoxItem))
                return false;

            ListBoxItem lbItem = parameter as ListBoxItem;
            if(null == lbItem )
                return false;

            if (null == ucCommand)
                return false;

            // The result is whatever UCCommand.newCommand reports for the clicked entry.
            return ucCommand.newCommand(lbItem);
        }
    }

    /// <summary>
    /// 重命名菜单的响应
    /// </summary>
    public class CmdRenameMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 宏菜单创建管理器
        /// </summary>
        private UCCommand ucCommand = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CmdRenameMenuCommand(UCCommand cmdWnd)
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_RENAME)
        {
            // 重命名
            this.Header = CuiResourceUtil.GetString("ID_CUI3403");

            this.ucCommand = cmdWnd;

        }

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ListBoxItem))
                return false;

            ListBoxItem lbItem = parameter as ListBoxItem;
            if (null == lbItem)
                return false;

            if (null == ucCommand)
                return false;

            // Renaming is delegated entirely to the window; this class keeps no state about the
            // entry.
            return ucCommand.renameCommand(lbItem);
        }
    }

    /// <summary>
    /// Copy needs no window: it only records the object behind the clicked entry.
    /// </summary>
    public class CmdCopyMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CmdCopyMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_COPY)
        {
            // 复制
            this.Header = CuiResourceUtil.GetString("ID_CUI3110");
        }

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ListBoxItem))
                return false;

            ListBoxItem lbItem = parameter as ListBoxItem;
            if (null == lbItem)
                return false;

            // An entry whose Content is missing or is not a CuiObject is rejected, and any node
            // copied earlier stays in the slot.
            if (null == lbItem.Content)
                return false;

            CuiObject buff = lbItem.Content as CuiObject ;
            if (null == buff)
                return false;


            // Overwrites the shared static copy slot that the paste command reads later.
            CuiUCHelp.mCopyNode = buff;


            return true;
        }
    }

    /// <summary>
    /// 重复菜单的响应
    /// </summary>
    public class CmdDuplicateMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 宏菜单创建管理器
        /// </summary>
        private UCCommand ucCommand = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CmdDuplicateMenuCommand(UCCommand cmdWnd)
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_DUPLICATE_MENU_MACRO_MENU)
        {
            // 重复
            this.Header = CuiResourceUtil.GetString("ID_CUI3410");

            this.ucCommand = cmdWnd;

        }

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ListBoxItem))
                return false;

            ListBoxItem lbItem = parameter as ListBoxItem;
            if (null == lbItem)
                return false;

            if (null == ucCommand)
                return false;

            // Duplicate goes through the window rather than the static copy slot that copy uses.
            return ucCommand.duplicateCommand(lbItem);
        }
    }

    
    /// <summary>
    /// 删除菜单的响应
    /// </summary>
    public class CmdDeleteMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 宏菜单创建管理器
        /// </summary>
        private UCCommand ucCommand = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CmdDeleteMenuCommand(UCCommand cmdWnd)
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_DELETE)
        {
            // 删除
            this.Header = CuiResourceUtil.GetString("ID_CUI3404");

            this.ucCommand = cmdWnd;

        }

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ListBoxItem))
                return false;

            ListBoxItem lbItem = parameter as ListBoxItem;
            if (null == lbItem)
                return false;

            if (null == ucCommand)
                return false;

            // No confirmation is asked here, unlike the accelerator delete command, which shows a
            // Yes/No box first.
            return ucCommand.deleteCommand(lbItem);
        }
    }
}
