/*
 * Stand-in for the host CAD program's ZwRibbonControls and ZcRi libraries and its
 * ApplicationServices: the ribbon wrapper that the editor asks for the product name, icon and
 * colour scheme, the resource strings, the preview controls, the frame elements of the panel
 * preview and the host's modeless dialog call.
 */
using System.Configuration;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ZwRibbonBase;

namespace ZwRibbonControls
{
    public class CuiRibbon
    {
        /// <summary>The host's ribbon wrapper; outside the host it has no product name or icon.</summary>
        public static CuiRibbon wrapperObj = new CuiRibbon();

        public string getOemProductName()
        {
            return string.Empty;
        }

        public ImageSource getOemAppIcon(bool bLarge)
        {
            return null;
        }

        /// <summary>Reads an integer setting from the program's appSettings; 0 when it is not set.</summary>
        public static int GetConfigIntValue(string sName)
        {
            int nValue;
            return int.TryParse(ConfigurationManager.AppSettings[sName], out nValue) ? nValue : 0;
        }

        public static void recordRibbonException(string sMessage)
        {
            Trace.WriteLine(sMessage);
        }
    }

    public static class RibbonControlResUtil
    {
        public static string GetString(string sId)
        {
            return sId;
        }
    }

    /// <summary>The ribbon's number box: a plain text box that keeps the settings the preview gives it.</summary>
    public class NumericSpinnerControl : TextBox
    {
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public int Precision { get; set; }
        public double Value { get; set; }
    }
}

namespace ZwRibbonControls.CUIControls
{
    /// <summary>
    /// A toggle button that wraps a preview control and raises IsCheckedChangeEvent when checked. A left
    /// mouse-down anywhere on it checks it and goes no further, so the control inside never takes it.
    /// </summary>
    public class CUICustomToggleButton : ToggleButton
    {
        public delegate void IsCheckedChangeHandle(object sender, ZwWpfEventArgs e);
        public event IsCheckedChangeHandle IsCheckedChangeEvent;

        public CUICustomToggleButton()
        {
            Checked += OnChecked;
            PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown);
        }

        public object objControl
        {
            get { return Content; }
            set { Content = value; }
        }

        public object objData { get; set; }

        public void UnRegistMSG()
        {
            Checked -= OnChecked;
            PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown);
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsChecked = true;
            e.Handled = true;
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            if (IsCheckedChangeEvent != null)
                IsCheckedChangeEvent(this, new ZwWpfEventArgs(objData));
            IsChecked = false;
        }
    }
}

namespace ZcRi
{
    public class ZwWpfElement : IWPFElement
    {
        public ZwWpfElement(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
        {
            FrameworkElm = frameworkElm;
        }

        public FrameworkElement FrameworkElm { get; private set; }
        public object Data { get; set; }
    }
}

namespace EvnoTec.ZwCAD.ApplicationServices
{
    public static class Application
    {
        public static void ShowModelessDialog(System.Windows.Forms.Form form)
        {
            form.Show();
        }
    }
}

namespace ZwSoft.ZwCAD.ApplicationServices
{
    public static class Application
    {
        /// <summary>Opens the host's help; outside the host there is none to open.</summary>
        public static void InvokeHelp(object topic, object context)
        {
            Trace.WriteLine("help requested");
        }
    }
}
