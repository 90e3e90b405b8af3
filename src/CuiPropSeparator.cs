/*
 * Declares an empty class and a ComboBoxItem subclass that adds nothing to WPF's item.
 */
using System.Windows.Controls;
using ZwRibbonBase;

namespace SollaTro
{
    public class CuiPropSeparator
    {
    }

    public class ComboBoxItemBase : ComboBoxItem
    {
        public ComboBoxItemBase()
        {

        }

    }
}
