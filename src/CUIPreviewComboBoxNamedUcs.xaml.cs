/*
 * Loads its markup, whose only content is an empty ComboBoxBase root named CmbIcon, so all
 * behaviour comes from ComboBoxBase.
 */
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBoxNamedUcs.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBoxNamedUcs : ComboBoxBase
    {
        public CUIPreviewComboBoxNamedUcs()
        {
            this.InitializeComponent();
        } 
    }
}
