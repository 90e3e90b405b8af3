using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SollaTro
{
    public partial class ComboBoxBase : ComboBox
    {
    }
}
