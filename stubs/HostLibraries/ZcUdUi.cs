/*
 * Stand-in for the host CAD program's customization data library (ZcUd), continued: the menu
 * command base, the resource helpers and the builder of ribbon panel previews.
 */
using System.Linq;
using System.Windows.Controls;
using ZwRibbonBase;

namespace ZcUd
{
    /// <summary>A context menu command on customization objects.</summary>
    public class CuiObjectMenuCommand
    {
        public string Header { get; set; }
        public bool IsDisable { get; set; }

        public virtual bool CanExecute(object parameter)
        {
            return !IsDisable;
        }

        public virtual bool Execute(object parameter)
        {
            return false;
        }
    }

    public static class CuiAttributeHelper
    {
        /// <summary>
        /// Makes the named property of obj read-only in the property grid. A plain stand-in: the
        /// properties the editor names exist on no stand-in type, so there is nothing to change.
        /// </summary>
        public static void SetPropertyReadOnly(object obj, string sPropName, bool bReadOnly)
        {
        }
    }

    /// <summary>The library's strings; the stand-in answers each id with the id itself.</summary>
    public static class DbResourceUtil
    {
        public static string GetString(string sId)
        {
            return sId;
        }

        /// <summary>Gives the library the host's product name; a plain stand-in that keeps none.</summary>
        public static void SetOemProductName(string sName)
        {
        }
    }

    public static class UiCreatorResUtil
    {
        /// <summary>
        /// A name without extension is an icon id of the host's icon library (of the colour scheme
        /// in force); a file name is an image of the file's image folder.
        /// </summary>
        public static System.Windows.Media.ImageSource GetImageFromFile(Database db, string sCuixFile, string sName, System.Drawing.Size size)
        {
            if (string.IsNullOrEmpty(sName))
                return null;
            if (string.IsNullOrEmpty(System.IO.Path.GetExtension(sName)))
            {
                string library = ZwRibbonControls.CuiRibbon.GetConfigIntValue("COLORSCHEME") == 1 ? "RibbonIconLight.dll" : "RibbonIconDark.dll";
                return ZwWpfHelp.m_ResCenter.CreateResourceLibrary(library, false, "").getResourceIcon(sName, size) as System.Windows.Media.ImageSource;
            }
            return db == null ? null : db.getImageSouce(sName, size);
        }
    }

    public interface IRibbonElementFactory
    {
        IWPFElement createElement(object cuiObj, IWPFElement parentElm);
    }

    /// <summary>Builds the preview of a ribbon panel, a row at a time, through its ControlFactory.</summary>
    public class UiCreator
    {
        public UiCreator(IDatabaseSet context)
        {
        }

        public IRibbonElementFactory ControlFactory { get; set; }

        public void CreatePanels(IWPFElement panelElm, RibbonPanelSource panelSource)
        {
            Panel host = panelElm.FrameworkElm as Panel;
            if (host == null || panelSource == null || ControlFactory == null)
                return;
            foreach (CuiObject row in panelSource.OfType<RibbonRow>())
            {
                StackPanel rowPanel = new StackPanel { Orientation = Orientation.Horizontal };
                ZcRi.ZwWpfElement rowElm = new ZcRi.ZwWpfElement(row.UID, EnumControlType.StackPanel, panelElm, rowPanel);
                foreach (CuiObject item in (RibbonRow)row)
                {
                    IWPFElement element = ControlFactory.createElement(item, rowElm);
                    if (element != null && element.FrameworkElm != null)
                        rowPanel.Children.Add(element.FrameworkElm);
                }
                host.Children.Add(rowPanel);
            }
        }
    }
}
