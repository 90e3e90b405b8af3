/*
 * Wraps a CuiObjectMenuCommand as an ICommand for list-box context menus. It forwards Execute only
 * for a ListBoxItem parameter and passes CanExecute straight through, matching the accelerator
 * wrapper's behaviour.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using ZcUd;


namespace SollaTro
{
    /// <summary>
    /// 
    /// 对话框命令基类
    /// </summary>
    public class ZwListCommandContextMenuCommand : ICommand
    {
        protected CuiObjectMenuCommand mCuiCommand = null;

        public ZwListCommandContextMenuCommand(CuiObjectMenuCommand cuiCommand)
        {
            mCuiCommand = cuiCommand;
        }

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

            // The wrapped command's bool result is dropped, since ICommand.Execute returns
            // nothing.
            mCuiCommand.Execute(lbItem);

        }

        public bool CanExecute(object parameter)
        {
            if (null == mCuiCommand)
                return false;

            return mCuiCommand.CanExecute(parameter);
        }
    }
}
