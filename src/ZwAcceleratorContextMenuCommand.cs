/*
 * Adapts a CuiObjectMenuCommand to WPF's ICommand for accelerator list entries. Execute forwards
 * only when a wrapped command exists and the parameter is a ListBoxItem, and silently ignores
 * anything else. CanExecute passes the raw parameter through unchanged.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using ZcUd;

namespace SollaTro
{
    /// <summary>
    /// 快捷键右键菜单命令基类
    /// 
    /// 设计思想：一个ZcUd.CuiObjectMenuCommand具有的责任要与ZwRibbonBase.CUiDialogCmdBase命令的责任类似
    /// </summary>
    public class ZwAcceleratorContextMenuCommand : ICommand
    {
        protected CuiObjectMenuCommand mCuiCommand = null;

        public ZwAcceleratorContextMenuCommand(CuiObjectMenuCommand cuiCommand)
        {
            mCuiCommand = cuiCommand;
        }
        #region ICommand 成员

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            if (null == mCuiCommand)
                return;

            if (parameter == null)
                return;

            if (!(parameter is ListBoxItem))
                return;

            ListBoxItem lbItem = parameter as ListBoxItem;
            if (null == lbItem)
                return;

            // The wrapped command returns a bool, which is dropped here because ICommand.Execute
            // is void.
            mCuiCommand.Execute(lbItem);

        }

        public bool CanExecute(object parameter)
        {
            if (null == mCuiCommand)
                return false;

            // No type check happens here, so CanExecute can report true for a parameter that
            // Execute would then ignore.
            return mCuiCommand.CanExecute(parameter);
        }
        #endregion
    }
}
