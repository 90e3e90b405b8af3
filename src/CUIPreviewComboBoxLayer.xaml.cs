/*
 * A combo box with two looks, a model one and a layout one. Each look pairs an item template with
 * a control template. The constructor picks the model look, and it does so only after
 * InitializeComponent has loaded the XAML resources the templates come from.
 */
using System.Windows;
using System.Windows.Controls;
using EvnoTec.Controls.ZwRibbon;
using SollaTro;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBoxLayer.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBoxLayer : ComboBoxBase
    {
        public CUIPreviewComboBoxLayer()
            : base()
        {
            InitializeComponent();
            Switch(true);
        }

        /// <summary>
        /// Both templates are read from this control's own resources, and they are replaced
        /// together. If a key is missing, the lookup yields null and that property is cleared.
        /// </summary>
        public void Switch(bool bUnderModel)
        {
            if (bUnderModel)
            {
                ItemTemplate = this.Resources["ItemTemplateModel"] as DataTemplate;
                Template = this.Resources["CmbTemplateModel"] as ControlTemplate;
            }
            else
            {
                ItemTemplate = this.Resources["ItemTemplateLayout"] as DataTemplate;
                Template = this.Resources["CmbTemplateLayout"] as ControlTemplate;
            }
        }
    }
}
