using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SollaTro
{
    public class ComboBoxBase : ComboBox
    {
        public ComboBoxBase()
            : base()
        { }
    }
}
