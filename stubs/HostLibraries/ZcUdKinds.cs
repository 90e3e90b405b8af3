/*
 * Stand-in for the host CAD program's customization data library (ZcUd), continued: the kinds of
 * node in a customization file, the interfaces the editor tests them by, and where each kind may
 * be inserted.
 */
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace ZcUd
{
    public interface ICuiCommand
    {
        string CmdSmallImage { get; set; }
        string CmdBigImage { get; set; }
        string CommandMenuMacroID { get; }
        string CommandLocalName { get; }
        string CommandSource { get; }
    }

    public interface ICuiControl
    {
        string ControlName { get; }
        string ControlType { get; }
    }

    public enum eAcceleratorStatus
    {
        Active,
        NotActive,
        NotSigned
    }

    public interface ICuiAcceleratorCollection
    {
    }

    public interface ICuiAccelerator
    {
        eAcceleratorStatus StatusProp { get; }
        ICuiAcceleratorCollection ParentObject { get; }
    }

    /// <summary>A node whose toolbar the toolbar preview shows.</summary>
    public interface ICuiToolBarPreview
    {
        Toolbar PreviewToolbar { get; }
    }

    /// <summary>A node that the ribbon panel preview shows.</summary>
    public interface ICuiPanelPreview
    {
    }

    public interface ICuiRibbonPanelSourceChildren
    {
        RibbonPanelSource RibbonPanelSource { get; }
    }

    /// <summary>The root of a file's tree.</summary>
    public class MenuGroup : CuiObjectContainer
    {
        public override string Name
        {
            get { return Database != null && Database.IsPartial ? "CUIPartialNode" : "CUIRootNode"; }
        }

        [Browsable(false), XmlIgnore]
        public string MenuGroupName
        {
            get { return PropName; }
        }

        [Browsable(false)]
        public MacroGroupCollection MacroGroups { get { return this.OfType<MacroGroupCollection>().FirstOrDefault(); } }

        public MenuMacro GetmMenuMarcoByMacroId(string macroId)
        {
            return MacroGroups == null ? null : MacroGroups.OfType<MacroGroup>()
                .Select(g => g.GetMenuMacroById(macroId)).FirstOrDefault(m => m != null);
        }
    }

    public class MacroGroupCollection : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(MacroGroup));
        }
    }

    public class MacroGroup : CuiObjectContainer
    {
        [Browsable(false)]
        public MacroGroup MenuMacros { get { return this; } }

        public MenuMacro GetMenuMacroById(string macroId)
        {
            return this.OfType<MenuMacro>().FirstOrDefault(m => m.UID == macroId);
        }

        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(MenuMacro));
        }
    }

    /// <summary>A command: its name, macro and images.</summary>
    public class MenuMacro : CuiObject, ICuiCommand
    {
        [DisplayName("ZcUd_PropName_DisplayName"), Category("IDPC_COMMAND_NAME")]
        public override string PropName { get; set; }

        [DisplayName("ZcUd_PropCommandName_DisplayName"), Category("IDPC_COMMAND_NAME")]
        public string CommandName { get; set; }

        [DisplayName("ZcUd_PropMacro_DisplayName"), Category("IDPC_MACRO_NAME")]
        public string Command { get; set; }

        [DisplayName("ZcUd_PropSmallImage_DisplayName"), Category("IDPC_IMAGE_NAME")]
        public string CmdSmallImage { get; set; }

        [DisplayName("ZcUd_PropLargeImage_DisplayName"), Category("IDPC_IMAGE_NAME")]
        public string CmdBigImage { get; set; }

        [ReadOnly(true), DisplayName("ZcUd_PropSource_DisplayName"), Category("IDPC_GENERAL_NAME")]
        public string CommandSource { get; set; }

        [Browsable(false)]
        public bool IsCustomImage { get; set; }

        [Browsable(false)]
        public string CommandMenuMacroID { get { return UID; } }

        [Browsable(false)]
        public string CommandLocalName { get { return PropName; } }

        [Browsable(false)]
        public Macro Macro { get { return new Macro(this); } }
    }

    /// <summary>The macro part of a command, with its images.</summary>
    public class Macro : CuiObject
    {
        public Macro(MenuMacro owner)
        {
            Parent = owner;
        }

        public SmallImage SmallImage { get { return new SmallImage { SmallImageName = ((MenuMacro)Parent).CmdSmallImage }; } }
        public LargeImage LargeImage { get { return new LargeImage { LargeImageName = ((MenuMacro)Parent).CmdBigImage }; } }
    }

    public class SmallImage
    {
        public string SmallImageName { get; set; }
    }

    public class LargeImage
    {
        public string LargeImageName { get; set; }
    }

    public class MacroRef
    {
        private readonly CuiMacroRefObject mOwner;

        public MacroRef(CuiMacroRefObject owner)
        {
            mOwner = owner;
        }

        public MenuMacro getMenuMacro()
        {
            return mOwner.Database == null ? null : mOwner.Database.GetMenuMarco(mOwner.MenuMacroID);
        }
    }

    /// <summary>A node that runs a command, found by its id.</summary>
    public class CuiMacroRefObject : CuiObject
    {
        [ReadOnly(true), DisplayName("ZcUd_PropMenuMacroID_DisplayName"), Category("IDPC_COMMAND_NAME")]
        public string MenuMacroID { get; set; }

        [Browsable(false)]
        public MacroRef MacroRef { get { return new MacroRef(this); } }

        /// <summary>A new node of kind T that runs the command macro.</summary>
        public static T For<T>(MenuMacro macro) where T : CuiMacroRefObject, new()
        {
            return new T { PropName = macro.PropName, MenuMacroID = macro.UID };
        }
    }

    /// <summary>A command's place in a toolbar, menu or ribbon; its images are the command's.</summary>
    public class CuiCommandRef : CuiMacroRefObject, ICuiCommand
    {
        private MenuMacro Target { get { return MacroRef.getMenuMacro(); } }

        [XmlIgnore, DisplayName("ZcUd_PropSmallImage_DisplayName"), Category("IDPC_IMAGE_NAME")]
        public string CmdSmallImage
        {
            get { return Target == null ? null : Target.CmdSmallImage; }
            set { if (Target != null) Target.CmdSmallImage = value; }
        }

        [XmlIgnore, DisplayName("ZcUd_PropLargeImage_DisplayName"), Category("IDPC_IMAGE_NAME")]
        public string CmdBigImage
        {
            get { return Target == null ? null : Target.CmdBigImage; }
            set { if (Target != null) Target.CmdBigImage = value; }
        }

        [Browsable(false)]
        public string CommandMenuMacroID { get { return MenuMacroID; } }

        [Browsable(false)]
        public string CommandLocalName { get { return Target == null ? PropName : Target.PropName; } }

        [Browsable(false)]
        public string CommandSource { get { return Target == null ? null : Target.CommandSource; } }

        [Browsable(false)]
        public string PropSmallImage { get { return CmdSmallImage; } }

        [Browsable(false)]
        public string PropLargeImage { get { return CmdBigImage; } }
    }

    public class WorkspaceRoot : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(WorkspaceConfig));
        }
    }

    /// <summary>A workspace: the toolbars, menus and ribbon tabs it shows.</summary>
    public class Workspace : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            if (obj is Toolbar)
                return new WSToolbar { PropName = obj.PropName, RefUID = obj.UID };
            if (obj is PopMenu)
                return new WSPop { PropName = obj.PropName, RefUID = obj.UID };
            if (obj is RibbonTabSource)
                return new WSRibbonTabSourceReference { PropName = obj.PropName, RefUID = obj.UID };
            return OfKind(obj, typeof(WSToolbar), typeof(WSPop), typeof(WSRibbonTabSourceReference));
        }
    }

    public class WorkspaceConfig : Workspace
    {
    }

    /// <summary>A workspace's entry for a toolbar, menu or ribbon tab, found by its id.</summary>
    public class WSReference : CuiObject
    {
        [Browsable(false)]
        public string RefUID { get; set; }
    }

    public class WSToolbar : WSReference
    {
    }

    public class WSPop : WSReference
    {
    }

    public class WSRibbonTabSourceReference : WSReference
    {
    }

    /// <summary>A dockable window entry of a workspace.</summary>
    public class WSESW : CuiObject
    {
        public string CommandName { get; set; }
    }

    public class RibbonRoot : CuiObjectContainer
    {
        [Browsable(false)]
        public RibbonPanelSourceCollection RibbonPanelSourceCollection { get { return this.OfType<RibbonPanelSourceCollection>().FirstOrDefault(); } }
    }

    public class RibbonPanelSourceCollection : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(RibbonPanelSource));
        }
    }

    public class RibbonTabSourceCollection : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(RibbonTabSource));
        }
    }

    /// <summary>A ribbon tab: references to the panels it shows.</summary>
    public class RibbonTabSource : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            if (obj is RibbonPanelSource)
                return new RibbonPanelSourceReference { PropName = obj.PropName, PanelId = obj.UID };
            return OfKind(obj, typeof(RibbonPanelSourceReference));
        }
    }

    public class RibbonPanelSourceReference : CuiObject, ICuiPanelPreview
    {
        [Browsable(false)]
        public string PanelId { get; set; }
    }

    /// <summary>A ribbon panel: its rows.</summary>
    public class RibbonPanelSource : CuiObjectContainer, ICuiPanelPreview
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(RibbonRow), typeof(DialogBoxLauncher));
        }
    }

    /// <summary>The panel that a node of a ribbon panel lies in.</summary>
    internal static class PanelOf
    {
        public static RibbonPanelSource Find(CuiObject obj)
        {
            while (obj != null && !(obj is RibbonPanelSource))
                obj = obj.Parent;
            return obj as RibbonPanelSource;
        }
    }

    public class RibbonRow : CuiObjectContainer, ICuiPanelPreview, ICuiRibbonPanelSourceChildren
    {
        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get { return PanelOf.Find(this); } }

        protected override CuiObject MakeChild(CuiObject obj)
        {
            if (obj is MenuMacro)
                return CuiMacroRefObject.For<RibbonCommandButton>((MenuMacro)obj);
            return OfKind(obj, typeof(RibbonCommandButton), typeof(RibbonToggleButton), typeof(RibbonSplitButton),
                typeof(RibbonSeparator), typeof(RibbonControl), typeof(RibbonGalleryControl));
        }
    }

    public class RibbonCommandButton : CuiCommandRef, ICuiPanelPreview, ICuiRibbonPanelSourceChildren
    {
        [DisplayName("ZcUd_PropText_DisplayName"), Category("IDPC_APPEARANCE_NAME")]
        public string Text { get; set; }

        /// <summary>ImageOnly, TextOnly, ImageAboveText or TextAboveImage.</summary>
        [DisplayName("ZcUd_PropButtonStyle_DisplayName"), Category("IDPC_APPEARANCE_NAME")]
        public string ButtonStyle { get; set; }

        [Browsable(false)]
        public string Id { get; set; }

        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get { return PanelOf.Find(this); } }
    }

    public class RibbonToggleButton : RibbonCommandButton
    {
    }

    public class RibbonSplitButton : CuiObjectContainer, ICuiPanelPreview, ICuiRibbonPanelSourceChildren
    {
        [DisplayName("ZcUd_PropText_DisplayName"), Category("IDPC_APPEARANCE_NAME")]
        public string Text { get; set; }

        [DisplayName("ZcUd_PropButtonStyle_DisplayName"), Category("IDPC_APPEARANCE_NAME")]
        public string ButtonStyle { get; set; }

        [Browsable(false)]
        public RibbonSplitButton RibboSplitButtonSubElements { get { return this; } }

        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get { return PanelOf.Find(this); } }

        protected override CuiObject MakeChild(CuiObject obj)
        {
            if (obj is MenuMacro)
                return CuiMacroRefObject.For<RibbonCommandButton>((MenuMacro)obj);
            return OfKind(obj, typeof(RibbonCommandButton));
        }
    }

    public class RibbonSeparator : CuiObject, ICuiPanelPreview, ICuiRibbonPanelSourceChildren
    {
        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get { return PanelOf.Find(this); } }
    }

    /// <summary>A ribbon control, such as the layer list, named by its Id.</summary>
    public class RibbonControl : CuiObject, ICuiPanelPreview, ICuiRibbonPanelSourceChildren
    {
        [DisplayName("ZcUd_PropId_DisplayName"), Category("IDPC_GENERAL_NAME")]
        public string Id { get; set; }

        [DisplayName("ZcUd_PropMinWidth_DisplayName"), Category("IDPC_APPEARANCE_NAME")]
        public string MinWidth { get; set; }

        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get { return PanelOf.Find(this); } }
    }

    public class RibbonGalleryControl : RibbonControl
    {
    }

    public class DialogBoxLauncher : CuiMacroRefObject
    {
    }

    public class ToolbarRoot : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(Toolbar));
        }
    }

    /// <summary>A toolbar: its buttons, flyouts and controls.</summary>
    public class Toolbar : CuiObjectContainer, ICuiToolBarPreview
    {
        [Browsable(false)]
        public Toolbar ToolbarItems { get { return this; } }

        [Browsable(false)]
        public Toolbar PreviewToolbar { get { return this; } }

        protected override CuiObject MakeChild(CuiObject obj)
        {
            if (obj is MenuMacro)
                return CuiMacroRefObject.For<ToolbarButton>((MenuMacro)obj);
            return OfKind(obj, typeof(ToolbarButton), typeof(ToolbarFlyout), typeof(ToolbarControl));
        }
    }

    public class ToolbarButton : CuiCommandRef, ICuiToolBarPreview
    {
        /// <summary>"true" for a separator.</summary>
        [Browsable(false)]
        public string IsSeparator { get; set; }

        [Browsable(false)]
        public Toolbar PreviewToolbar { get { return Parent as Toolbar; } }
    }

    public class ToolbarFlyout : CuiCommandRef, ICuiToolBarPreview
    {
        [Browsable(false)]
        public Toolbar PreviewToolbar { get { return Parent as Toolbar; } }
    }

    /// <summary>A control in a toolbar, such as the layer list, named by Control.</summary>
    public class ToolbarControl : CuiObject, ICuiControl, ICuiToolBarPreview
    {
        [DisplayName("ZcUd_PropControl_DisplayName"), Category("IDPC_GENERAL_NAME")]
        public string Control { get; set; }

        [Browsable(false)]
        public string ControlName { get { return PropName; } }

        [Browsable(false)]
        public string ControlType { get { return Control; } }

        [Browsable(false)]
        public Toolbar PreviewToolbar { get { return Parent as Toolbar; } }
    }

    /// <summary>The property grid's view of a toolbar control picked in the command list.</summary>
    public class CuiToolBarControl
    {
        public CuiToolBarControl(ToolbarControl owner)
        {
        }

        [DisplayName("ZcUd_PropControl_DisplayName"), Category("IDPC_GENERAL_NAME")]
        public string Control { get; set; }
    }

    public class PopMenuRoot : CuiObjectContainer
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            return OfKind(obj, typeof(PopMenu));
        }
    }

    public class PopMenu : CuiObjectContainer
    {
        [Browsable(false)]
        public bool IsAcceleratorMenu { get; set; }

        protected override CuiObject MakeChild(CuiObject obj)
        {
            if (obj is MenuMacro)
                return CuiMacroRefObject.For<PopMenuItem>((MenuMacro)obj);
            return OfKind(obj, typeof(PopMenuItem), typeof(PopMenu));
        }
    }

    public class PopMenuItem : CuiCommandRef
    {
    }

    /// <summary>The keyboard shortcuts of a file.</summary>
    public class AcceleratorRoot : CuiObjectContainer, ICuiAcceleratorCollection
    {
        protected override CuiObject MakeChild(CuiObject obj)
        {
            if (obj is MenuMacro)
                return CuiMacroRefObject.For<MenuAccelerator>((MenuMacro)obj);
            return OfKind(obj, typeof(MenuAccelerator));
        }
    }

    public class Accelerator
    {
        public Accelerator(CuiMacroRefObject menuItem)
        {
            MenuItem = menuItem;
        }

        public CuiMacroRefObject MenuItem { get; private set; }
    }

    /// <summary>A keyboard shortcut: the keys that run a command.</summary>
    public class MenuAccelerator : CuiMacroRefObject, ICuiAccelerator
    {
        [DisplayName("ZcUd_PropKeys_DisplayName"), Category("IDPC_ACCESS_NAME")]
        public string Keys { get; set; }

        /// <summary>NotSigned without keys, NotActive when its command is gone, else Active.</summary>
        [Browsable(false)]
        public eAcceleratorStatus StatusProp
        {
            get
            {
                if (string.IsNullOrEmpty(Keys))
                    return eAcceleratorStatus.NotSigned;
                return MacroRef.getMenuMacro() == null ? eAcceleratorStatus.NotActive : eAcceleratorStatus.Active;
            }
        }

        [Browsable(false)]
        public ICuiAcceleratorCollection ParentObject { get { return Parent as ICuiAcceleratorCollection; } }

        [Browsable(false)]
        public Accelerator Accelerator { get { return new Accelerator(this); } }
    }
}
