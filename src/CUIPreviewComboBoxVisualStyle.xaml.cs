/*
 * Loads its markup, whose only content is an empty ComboBoxBase root named Cmb4VisualStyle, so
 * every behaviour comes from ComboBoxBase.
 */
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBoxVisualStyle.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBoxVisualStyle : ComboBoxBase
    {
        public CUIPreviewComboBoxVisualStyle()
        {
            this.InitializeComponent();
        } 
    }
}
