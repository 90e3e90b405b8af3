/*
 * Defines a color combo box whose content comes entirely from its XAML. The constructor only loads
 * that XAML, and all other behavior is inherited from ComboBoxBase.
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
	/// CUIPreviewComboBoxColor.xaml 的交互逻辑
	/// </summary>
	public partial class CUIPreviewComboBoxColor : ComboBoxBase
    {
		public CUIPreviewComboBoxColor()
		{
			this.InitializeComponent();
		}
	}
}
