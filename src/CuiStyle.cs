/*
 * Builds a Button style in code whose template is a transparent, slightly rounded Border hosting a
 * ContentPresenter. Triggers turn the background light sky blue on mouse over and the border blue
 * on keyboard focus. OverridesDefaultStyle keeps the theme's own Button style out.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SollaTro
{
    internal class CuiStyle
    {
        public static Style getButtonStyle()
        {
            // The factory is named "Border" so the trigger setters below can target it by that
            // name; renaming one without the other breaks the highlight.
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border), "Border");
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            border.SetValue(Border.BorderBrushProperty, Brushes.Transparent);
            // A transparent 1-pixel border is reserved up front, so the focused blue border does
            // not shift the content when it appears.
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.SetValue(Border.CornerRadiusProperty, new CornerRadius(2));
            FrameworkElementFactory presenter = new FrameworkElementFactory(typeof(ContentPresenter), "ContentPresenter");
            border.AppendChild(presenter);

            Trigger mouseOverTrigger = new Trigger();
            mouseOverTrigger.Property = UIElement.IsMouseOverProperty;
            mouseOverTrigger.Value = true;
            // Control.BackgroundProperty is the same dependency property that Border owns, so this
            // setter reaches the named Border in the template.
            mouseOverTrigger.Setters.Add(new Setter(Control.BackgroundProperty, Brushes.LightSkyBlue, "Border"));

            Trigger focusedTrigger = new Trigger();
            focusedTrigger.Property = UIElement.IsFocusedProperty;
            focusedTrigger.Value = true;
            focusedTrigger.Setters.Add(new Setter(Control.BorderBrushProperty, Brushes.Blue, "Border"));

            ControlTemplate template = new ControlTemplate(typeof(Button));
            template.VisualTree = border;
            template.Triggers.Add(mouseOverTrigger);
            // The two triggers set different properties, so a focused button under the mouse shows
            // both the blue border and the light blue fill.
            template.Triggers.Add(focusedTrigger);

            Style style = new Style();
            style.TargetType = typeof(Button);
            style.Setters.Add(new Setter(UIElement.SnapsToDevicePixelsProperty, true));
            // Without this, WPF would still apply the theme's Button style, and its template and
            // visuals could mix with this one.
            style.Setters.Add(new Setter(FrameworkElement.OverridesDefaultStyleProperty, true));
            style.Setters.Add(new Setter(Control.TemplateProperty, template));
            return style;
        }
    }
}
