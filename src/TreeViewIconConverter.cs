/*
 * Picks a 16 by 16 icon for each node of the customization tree. A node's Name is looked up in a
 * case-insensitive table of resource ids, with a general tab icon as the default. Workspace window
 * entries and accelerator pop menus then override that choice by their type. The root entry
 * prefers the application icon supplied by CuiRibbon.wrapperObj. Every other id is resolved
 * through CuiResourceUtil, so the icons follow whichever light or dark library is loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using ZcUd;
using ZwRibbonBase;
using ZwRibbonControls;

namespace SollaTro
{
    public class TreeViewIconConverter : IValueConverter
    {
        /// <summary>
        /// Maps node Name values to icon resource ids. OrdinalIgnoreCase lets "toolbar" match
        /// "Toolbar" and give ZWRC_CUITOOLBAR2. Several node kinds share one id, and a Name missing
        /// from the table keeps the default chosen in Convert.
        /// </summary>
        public static Dictionary<System.String, System.String> iconDic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        { 
            { "CUIRootNode", "ZWRC_ZWCAD" },
            { "WorkspaceRoot", "ZWRC_WORKSPACE" },
            { "WorkspaceConfig", "ZWRC_WORKSPACEITEM" },

            { "QuickAccessToolbarRoot", "ZWRC_QAT" },
            { "QuickAccessToolbar", "ZWRC_QATITEM" },
            { "QuickAccessToolbarStandardItem", "ZWRC_RIBBON" },

            { "RibbonRoot", "ZWRC_RIBBON" },
            { "RibbonPanelSourceCollection", "ZWRC_RIBBONPANEL" },
            { "RibbonTabSourceCollection", "ZWRC_RIBBONTAB" },
            { "RibbonTabSelectors", "ZWRC_RIBBONCONTEXTITEM" },
            { "RibbonTabSource", "ZWRC_RIBBONTABITEM" },
            { "RibbonPanelSourceReference", "ZWRC_RIBBONPANELITEM" },
            { "RibbonPanelSource", "ZWRC_RIBBONPANELITEM" },
            { "DialogBoxLauncher", "ZWRC_RIBBONDIALAUNCH" },
            { "RibbonRow", "ZWRC_RIBBONTAB" },
            { "RibbonSplitButton", "ZWRC_CUIPANEL" },
            { "RibbonRowPanel", "ZWRC_RIBBONTAB" },
            { "RibbonFoldPanel", "ZWRC_RIBBONTAB" },
            { "RibbonSeparator", "ZWRC_CUIITEM" },
            { "RibbonCommandButton", "ZWRC_CUIITEM" },
            { "RibbonButton", "ZWRC_CUIITEM" },
            { "RibbonGalleryControl", "ZWRC_RIBBONTAB" },
            { "RibbonControl", "ZWRC_RIBBONTAB" },

            { "ToolbarRoot", "ZWRC_CUITOOLBAR1" },
            { "Toolbar", "ZWRC_CUITOOLBAR2" },
            { "ToolbarButton", "ZWRC_CUIITEM" },
            { "ToolbarFlyout", "ZWRC_CUITOOLBAR2" },
            { "ToolbarControl", "ZWRC_CUIITEM" },

            { "PopMenuRoot", "ZWRC_CUIMENU1" },
            { "PopMenu", "ZWRC_CUIMENU2" },
            { "PopMenuItem", "ZWRC_CUIITEM" },
            { "PopMenuRef", "ZWRC_CUIMENU2" },
            { "AcceleratorMenuRoot", "ZWRC_CUIQMENU1" },

            { "AccessKeyRoot", "ZWRC_CUISHORTKEY1" },
            { "MenuAccelerator", "ZWRC_CUISHORTKEY3" },
            { "Accelerator", "ZWRC_CUISHORTKEY4" },

            { "MouseButtonRoot", "ZWRC_CUIMOUSEBTN1" },
            { "ButtonGroup", "ZWRC_CUIMOUSEBTN2" },
            { "ButtonItem", "ZWRC_CUIITEM" },

            { "DoubleClickRoot", "ZWRC_CUIDBCLICK1" },
            { "DoubleClickAction", "ZWRC_CUIDBCLICK2" },
            { "LSPFiles", "ZWRC_CUILISPFILE1" },
            { "LSPFile", "ZWRC_CUILISPFILE2" },
            { "WSQuickAccessToolbarRoot", "ZWRC_QAT" },
            { "WSQuickAccessToolbarReference", "ZWRC_QATITEM" },
            { "WSToolbarRoot", "ZWRC_CUITOOLBAR1" },
            { "WSToolbar", "ZWRC_CUITOOLBAR2" },
            { "WSPopRoot", "ZWRC_CUIMENU1" },
            { "WSPop", "ZWRC_CUIMENU2" },
            { "WSESWRoot", "ZWRC_CUIQPROP" },
            { "WSRibbonRoot", "ZWRC_RIBBONTAB" },
            { "WSRibbonTabSourceReference", "ZWRC_RIBBONTABITEM" },
            { "WSRibbonPanelSourceReference", "ZWRC_RIBBONPANELITEM" },

            { "AcceleratorRoot", "ZWRC_CUISHORTKEY2" },
            { "QuickPropertiesRoot", "ZWRC_CUIQPROP" },
            { "OverrideRoot", "ZWRC_CUISHORTKEY4" },
            { "Override", "ZWRC_CUISHORTKEY5" },
            { "CUIPartialNode", "ZWRC_CUIFILE" }
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (null == value)
            {
                return null;
            }
            // Default id, so an object that is not a CuiObject, or whose Name is empty or
            // unlisted, still gets an icon.
            System.String sResId = "ZWRC_RIBBONTAB";
            if (value is CuiObject)
            {
                ZcUd.CuiObject obj = value as CuiObject;
                if(obj != null && !String.IsNullOrEmpty(obj.Name))
                {
                    if(iconDic.ContainsKey(obj.Name))
                        sResId = iconDic[obj.Name];
                }
            }

            // This check runs after the name lookup rather than instead of it, so for a WSESW a
            // matching command name replaces the name-based id. A command name that matches none
            // of the cases leaves the name-based id in place.
            if (value is ZcUd.WSESW)
            {
                ZcUd.WSESW eswObj = value as WSESW;
                if (eswObj != null)
                {
                    // Upper-casing makes the comparisons case-insensitive, so "Properties" matches
                    // PROPERTIES and gives ZWRC_PROPERTIES.
                    System.String lwsCommandName = (null == eswObj.CommandName) ? null : eswObj.CommandName.ToUpper();
                    if (!String.IsNullOrEmpty(lwsCommandName))
                    {
                        if (lwsCommandName.Equals("RIBBON"))
                        {
                            sResId = "ZWRC_RIBBON";
                        }
                        else if (lwsCommandName.Equals("COMMANDLINE"))
                        {
                            sResId = "ZWRC_COMMANDLINES";
                        }
                        else if (lwsCommandName.Equals("PROPERTIES"))
                        {
                            sResId = "ZWRC_PROPERTIES";
                        }
                        else if (lwsCommandName.Equals("TOOLPALETTES"))
                        {
                            sResId = "ZWRC_TPALETTE";
                        }
                        else if (lwsCommandName.Equals("QUICKCALC"))
                        {
                            sResId = "ZWRC_QUICKCALC";
                        }
                        else if (lwsCommandName.Equals("LAYER"))
                        {
                            sResId = "ZWRC_LAYERS";
                        }
                    }
                }
            }
            else if (value is ZcUd.PopMenu)
            {
                ZcUd.PopMenu popMenu = value as PopMenu;
                // Only pop menus flagged as accelerator menus get the quick menu icon; other pop
                // menus keep the id from their Name.
                if (popMenu != null && popMenu.IsAcceleratorMenu)
                {
                    sResId = "ZWRC_CUIQMENU2";
                }
            }

            // The root id is compared case-insensitively and first tries the application icon. If
            // that icon is null, the resource lookup below runs as it does for any other id.
            if (String.Compare(sResId, "ZWRC_ZWCAD", true) == 0)
            {
                System.Windows.Media.ImageSource imgLogo = CuiRibbon.wrapperObj.getOemAppIcon(false);
                if (null != imgLogo)
                    return imgLogo;
            }

            // Gives null when no icon library is loaded, which leaves the tree item without an
            // image.
            System.Windows.Media.ImageSource ret = CuiResourceUtil.GetImageSource(sResId, EnumResourceType.ResourceTypeSmile, 16);
            return ret;
        }

        /// <summary>
        /// Bindings using this converter must be one-way, because a conversion back throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
