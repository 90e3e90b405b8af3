/*
 * A user control whose find button gets a 16x16 icon from the default theme resources. The icon is
 * set after InitializeComponent has created BtnFind from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SollaTro;
using ZwRibbonBase;
using EvnoTec.Controls.ZwRibbon;

namespace SollaTro
{
    /// <summary>
    /// CUIPreviewComboBoxFindText.xaml 的交互逻辑
    /// </summary>
    public partial class CUIPreviewComboBoxFindText : UserControl
    {
        public CUIPreviewComboBoxFindText()
        {
            InitializeComponent();
            BtnFind.SmallImageSource = CuiResourceUtil.GetImageSource("ZWRC_TEXTFIND", EnumResourceType.DefaultTheme, new System.Drawing.Size(16, 16));
        }
    }
}
