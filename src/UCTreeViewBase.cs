/*
 * A TreeView base that implements IZwWpfMsg by forwarding SendMessage and PostMessage to the
 * shared message center, which is read from ZwWpfHelp when each instance is created. OnMessage
 * does nothing here; it is virtual so subclasses can handle messages.
 */
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;



namespace SollaTro
{
    public class UCTreeViewBase : TreeView, IZwWpfMsg
    {
        #region IZwWpfMsg 成员
        protected CWpfMessageCenter m_MsgCenter = ZwRibbonBase.ZwWpfHelp.m_MsgCenter;
        virtual public void SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
        }

        virtual public void PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
        }

        virtual public void OnMessage(MsgType nId, object wParam, object lParam)
        {
            
        }
        #endregion
    }
}
