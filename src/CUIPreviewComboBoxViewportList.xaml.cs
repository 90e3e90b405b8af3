/*
 * Defines a list box whose constructor loads its XAML and then reads two control templates from
 * its own resources into fields. The resources exist only after InitializeComponent, which is why
 * they are read afterwards. Both templates contain only an ItemsPresenter, and a missing key
 * leaves its field null.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SollaTro
{
	/// <summary>
	/// 历史视图分类列表
	/// </summary>
	public partial class CUIPreviewComboBoxViewportList : ListBoxBase
    {
        private ControlTemplate m_TNormal = null;
        private ControlTemplate m_TPop = null;

		public CUIPreviewComboBoxViewportList()
		{
            // Required to initialize variables
			this.InitializeComponent();
            // 缩略图模板
            m_TNormal = this.Resources["ListBoxTemplate1"] as ControlTemplate;
            // 详细信息模板
            m_TPop = this.Resources["ListBoxTemplate2"] as ControlTemplate;
		}
	}
}
