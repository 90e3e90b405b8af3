/*
 * Base for the customisation panels: it gives itself keyboard focus when a mouse press lands on
 * the control itself, and offers a parentUC slot and an empty OnTextBlockEdit hook.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SollaTro
{
    public class UserControlBase : UserControl
    {
        public UserControl parentUC { get; set; }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // A press on a child element has that child as Source, so only clicks on the bare
            // background take focus.
            if (e.Source.Equals(this))
            {
                this.Focus();
            }
        }

        public virtual void OnTextBlockEdit(object sender, object mParent)
        {

        }
    }
}
