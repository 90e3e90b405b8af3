/*
 * Derives from the WPF TreeViewItem and adds nothing but an empty constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SollaTro
{
    public class TreeViewItemBase : TreeViewItem
    {
        public TreeViewItemBase()
        {
        }
    }
}
