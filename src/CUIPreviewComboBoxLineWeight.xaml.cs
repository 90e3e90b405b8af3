/*
 * A ComboBoxBase combo box that adds no code of its own. Its content, templates and styling are
 * all defined by the XAML that InitializeComponent loads.
 */
using System.Windows;
using System.Windows.Controls;
using EvnoTec.Controls.ZwRibbon;
using SollaTro;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBoxLineWeight.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBoxLineWeight : ComboBoxBase
    {
        public CUIPreviewComboBoxLineWeight()
            : base()
        {
            InitializeComponent();
        }
    }
}
