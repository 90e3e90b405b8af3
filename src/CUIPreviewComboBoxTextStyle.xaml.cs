/*
 * Loads its markup, whose only content is an empty ComboBoxBase root named Cmb4Font, so every
 * behaviour comes from ComboBoxBase.
 */
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBoxTextStyle.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBoxTextStyle : ComboBoxBase
    {
        public CUIPreviewComboBoxTextStyle()
        {
            this.InitializeComponent();
        } 
    }
}
