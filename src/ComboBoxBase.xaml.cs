/*
 * Base class for preview combo boxes that registers each instance with the shared message center
 * for item-push and image-update messages. It resets its click flag whenever its visibility
 * changes. It implements the IZwWpfMsg methods as empty handlers and passes mouse enter and leave
 * on to the base class. SmallPreImage and LargePreImage are plain Image types fixed at 16 and 32
 * pixels square.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;

namespace SollaTro
{
    public partial class ComboBoxBase : IZwWpfMsg
    {

        #region mOverCommand
        /// <summary>
        /// Public click flag; the only thing the shown code does with it is reset it to false on a
        /// visibility change.
        /// </summary>
        public bool mIsClicked = false;
        #endregion

        #region 构造函数
        public ComboBoxBase()
        {
            // Subscriptions happen in the constructor, so every instance, including derived ones,
            // is registered as soon as it is created.
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.CUI_MSG_PUSH_ITEM);
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.CUI_MSG_UPADTE_IMAGE);
            this.IsVisibleChanged += ComboBoxBase_IsVisibleChanged;
        }

        void ComboBoxBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any change in either direction clears the flag, so a hidden or re-shown combo box
            // starts unclicked.
            this.mIsClicked = false;
        }
        #endregion

        #region IZwWpfMsg 成员

        public void SendMessage(Object sender, Object oTarget, MsgType nId, Object wParam, Object lParam)
        {
        }

        public void PostMessage(Object sender, Object oTarget, MsgType nId, Object wParam, Object lParam)
        {
        }

        public void OnMessage(MsgType nId, Object wParam, Object lParam)
        {
        }

        #endregion

        #region 鼠标关联
        /// <summary>
        /// Both mouse handlers only pass the event on to the base class's OnMouseEnter and
        /// OnMouseLeave.
        /// </summary>
        void ComboBoxBase_MouseEnter(object sender, MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }

        void ComboBoxBase_MouseLeave(object sender, MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }
        #endregion
    }
    /// <summary>
    /// Fixed 16 by 16 image, set in the constructor; a layout or style can still override it later.
    /// </summary>
    public class SmallPreImage : Image
    {
        public SmallPreImage()
        {
            Width = 16;
            Height = 16;

        }
    }

    public class LargePreImage : Image
    {
        public LargePreImage()
        {
            Width = 32;
            Height = 32;

        }

    }
}
