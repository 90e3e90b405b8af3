/*
 * Code-behind for a XAML resource dictionary; its constructor loads the markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ZwRibbonControl.UIManage
{
    public partial class CZwUIHelpSkin : ResourceDictionary
    {
        public CZwUIHelpSkin()
        {
            this.InitializeComponent();

        }
    }
}
