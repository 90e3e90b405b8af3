/*
 * Code-behind for a preview combo box built on ComboBoxBase; its constructor only loads the
 * XAML-defined content.
 */
using System.Windows.Controls;
using System.Windows;
using ZwRibbonBase;

namespace SollaTro
{
    public partial class CUIPreviewComboBoxWorkSpace : ComboBoxBase
    {
        #region 构造函数
        public CUIPreviewComboBoxWorkSpace()
        {
            this.InitializeComponent();
            
        }
        #endregion
    }
}
