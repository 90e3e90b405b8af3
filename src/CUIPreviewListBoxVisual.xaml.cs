/*
 * Defines a ListBox subclass with no added behaviour and a XAML-backed list box derived from it.
 * After its markup is loaded, the list box reads two control templates from its own resources and
 * keeps them in fields, one for normal display and one for dialog or menu pop-up display.
 */
using System.Windows;
using System.Windows.Controls;
using ZcUd;
using System.Windows.Controls.Primitives;
using System.Linq.Expressions;

namespace SollaTro
{
    /// <summary>
    /// 
    /// 预览ListBox基类
    /// </summary>
    public class ListBoxBase : ListBox
    {
        public ListBoxBase()
        {
        }
    }

    /// <summary>
    /// CUIPreviewListBoxVisual.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewListBoxVisual : ListBoxBase
    {
        /// <summary>
        /// 正常模式模板
        /// </summary>
        private ControlTemplate m_TNormal;

        /// <summary>
        /// 弹出对话框或菜单模式模板
        /// </summary>
        private ControlTemplate m_TPop;


        public CUIPreviewListBoxVisual()
        {
            InitializeComponent();

             // These lookups must come after InitializeComponent, because the resource dictionary
             // is filled from the XAML. The as-casts leave a field null if the entry under that
             // key is not a ControlTemplate.
             this.m_TNormal = this.Resources["ListBoxTemplate1"] as ControlTemplate;
             this.m_TPop = this.Resources["ListBoxTemplate2"] as ControlTemplate;
        }
    }
}
