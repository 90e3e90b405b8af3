/*
 * A ComboBoxBase combo box whose items and look come entirely from the XAML loaded by
 * InitializeComponent. The code adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using EvnoTec.Controls.ZwRibbon;
using SollaTro;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBoxLineType.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBoxLineType : ComboBoxBase
    {
        public CUIPreviewComboBoxLineType()
            : base()
        {
            InitializeComponent();
        }
    }
}
