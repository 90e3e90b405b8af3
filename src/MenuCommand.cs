/*
 * Provides an ICommand base that carries a command text, a name and a numeric ID as plain get/set
 * properties. Its virtual Execute does nothing, so subclasses supply the action. CanExecute always
 * returns true and this class never raises CanExecuteChanged, so a bound control stays enabled.
 */
using System;
using System.Windows.Input;

namespace SollaTro
{
    /// <summary>
    /// UI定制菜单或按键命令类
    /// 
    /// 它的作用是处理用户自定义菜单或按键附属的执行动作
    /// 
    /// 处理方式可以单继承直接执行，也可以再一次继承TreeViewItem并在菜单或按键右键菜单中获取该命令，以实现主线程相应
    /// 
    /// </summary>
    public class MenuCommand:ICommand
    {
        /// <summary>
        /// 命令内容类似于CommandWindowOption中的mOption,以ID形式存在于asdkxxx.exe&zwcadxxx.exe二进制文件种，
        /// </summary>
        private string m_strCommand;
        /// <summary>
        /// 命令名称
        /// </summary>
        private string m_strName;
        /// <summary>
        /// 命令ID
        /// </summary>
        private int m_ID;

        /// <summary>
        /// 获取或当前命令的执行内容
        /// </summary>
        public string CommandText
        {
            get { return m_strCommand; }
            set { m_strCommand = value; }
        }
        /// <summary>
        /// 命令ID
        /// </summary>
        public int CommandID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// 命令名称
        /// </summary>
        public string CommandName
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public bool CanExecute(object parameter)
        {
            // Availability never depends on the parameter; null is accepted the same as any other
            // value.
            return true;
        }
        /// <summary>
        /// Present only to satisfy ICommand; no code in this class raises it.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// 命令执行动作，供子类覆写
        /// </summary>
        /// <param name="parameter"></param>
        public virtual void Execute(object parameter)
        {
        }

    }
}
