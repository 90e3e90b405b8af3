/*
 * Stand-in for the host CAD program's ribbon buttons (assembly ZwRibbonControlsLibrary): plain WPF
 * buttons that show a small or large image and a label, as the panel preview sets them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvnoTec.Controls.ZwRibbon
{
    public class RibbonButton : Button
    {
        private readonly Image mImage = new Image { Stretch = Stretch.None };
        private readonly TextBlock mLabel = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };

        public RibbonButton()
        {
            var panel = new StackPanel();
            panel.Children.Add(mImage);
            panel.Children.Add(mLabel);
            Content = panel;
        }

        public string Label
        {
            get { return mLabel.Text; }
            set { mLabel.Text = value; }
        }

        public ImageSource SmallImageSource
        {
            get { return mImage.Source; }
            set { mImage.Source = value; }
        }

        public ImageSource LargeImageSource
        {
            get { return mImage.Source; }
            set { mImage.Source = value; }
        }
    }

    /// <summary>A ribbon button that heads a list of buttons.</summary>
    public class RibbonSplitButton : RibbonButton
    {
    }
}
