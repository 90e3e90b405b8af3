/*
 * Loads its markup, whose only content is an empty ComboBoxBase root named CmbCommon, so every
 * behaviour comes from ComboBoxBase.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBox.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBox : ComboBoxBase
    {
        public CUIPreviewComboBox()
        {
            this.InitializeComponent();
        } 
    }
}
