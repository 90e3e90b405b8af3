/*
 * Stand-in for the host CAD program's customization data library (ZcUd): an in-memory tree of
 * customization objects kept per file in a Database, with insert, remove, copy and modified flags,
 * and a write and a read of the tree in one plain XML format of this stand-in's own (not the
 * host's CUIX package). Written from the editor's calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ZcUd
{
    public enum FilerStatus
    {
        ErOk = 0,
        FilerNoError = ErOk,
        ErFileNotFound,
        ErInvalidFormat
    }

    [Flags]
    public enum CuiMenuCmdOp
    {
        Add = 1,
        CuiCMO_NewObject = 2,
        CuiCMO_ChildObject = 4,
        /// <summary>Copies the object as it is, keeping its ids.</summary>
        CuiCMO_Docoptype = 8
    }

    public interface IDatabaseSet
    {
    }

    public interface ICuiInformation
    {
        string InfoTitle { get; }
        string Information { get; }
    }

    /// <summary>One node of a customization file's tree.</summary>
    public class CuiObject : ICuiInformation
    {
        private Database mDatabase;

        public CuiObject()
        {
            UID = Guid.NewGuid().ToString("N");
        }

        /// <summary>The node's kind, as the editor's icon table names it.</summary>
        [Browsable(false)]
        public virtual string Name { get { return GetType().Name; } }

        [DisplayName("ZcUd_PropName_DisplayName"), Category("IDPC_GENERAL_NAME")]
        public virtual string PropName { get; set; }

        [DisplayName("ZcUd_PropDescription_DisplayName"), Category("IDPC_GENERAL_NAME")]
        public string Description { get; set; }

        [Browsable(false)]
        public string UID { get; set; }

        [Browsable(false), XmlIgnore]
        public CuiObject Parent { get; internal set; }

        [Browsable(false), XmlIgnore]
        public Database Database
        {
            get { return mDatabase ?? (Parent == null ? null : Parent.Database); }
            internal set { mDatabase = value; }
        }

        /// <summary>The editor's node that shows this object.</summary>
        [Browsable(false), XmlIgnore]
        public object CuiObjectEntityNode { get; set; }

        [Browsable(false)]
        public bool IsContainer { get { return this is CuiObjectContainer; } }

        [Browsable(false)]
        public string InfoTitle { get { return PropName; } }

        [Browsable(false)]
        public string Information { get { return Description; } }

        public virtual bool canInsertCuiObject(CuiObject obj, bool bDragOnly)
        {
            return false;
        }

        public virtual bool insertCuiObject(CuiObject posObj, CuiObject obj, bool bImport, bool bBefore, CuiMenuCmdOp op)
        {
            return false;
        }

        public virtual bool removeCuiObject(CuiObject obj)
        {
            return false;
        }

        /// <summary>Marks the object as revised, which makes its file modified.</summary>
        public void ChangeModifiedRev(bool bModified)
        {
            if (bModified && Database != null)
                Database.Modified = true;
        }

        /// <summary>A deep copy; new ids unless bKeepIds.</summary>
        public CuiObject Copy(bool bKeepIds)
        {
            CuiObject copy = CuiXml.Read(CuiXml.Write(this));
            if (!bKeepIds)
                foreach (CuiObject item in copy.SelfAndDescendants())
                    item.UID = Guid.NewGuid().ToString("N");
            return copy;
        }

        public IEnumerable<CuiObject> SelfAndDescendants()
        {
            yield return this;
            CuiObjectContainer container = this as CuiObjectContainer;
            if (container != null)
                foreach (CuiObject child in container)
                    foreach (CuiObject item in child.SelfAndDescendants())
                        yield return item;
        }

        public override string ToString()
        {
            return PropName;
        }
    }

    /// <summary>A node that holds other nodes in order.</summary>
    public class CuiObjectContainer : CuiObject, IEnumerable<CuiObject>
    {
        private readonly List<CuiObject> mItems = new List<CuiObject>();

        [Browsable(false)]
        public int ChildCount { get { return mItems.Count; } }

        public CuiObject this[int index] { get { return mItems[index]; } }

        public IEnumerator<CuiObject> GetEnumerator()
        {
            return mItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return mItems.GetEnumerator();
        }

        public void Add(CuiObject obj)
        {
            Insert(mItems.Count, obj);
        }

        protected void Insert(int index, CuiObject obj)
        {
            obj.Parent = this;
            mItems.Insert(index, obj);
        }

        /// <summary>
        /// The node that obj becomes here: obj itself when a copy of it belongs here, a new
        /// reference to it, or null when it has no place here.
        /// </summary>
        protected virtual CuiObject MakeChild(CuiObject obj)
        {
            return null;
        }

        /// <summary>obj when it is of one of the given kinds, else null.</summary>
        protected static CuiObject OfKind(CuiObject obj, params Type[] kinds)
        {
            return kinds.Contains(obj.GetType()) ? obj : null;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bDragOnly)
        {
            return obj != null && MakeChild(obj) != null;
        }

        /// <summary>
        /// Inserts what obj becomes here before or after posObj (at the end when posObj is not a
        /// child). With bImport, the commands it refers to are copied from obj's file when this
        /// file lacks them.
        /// </summary>
        public override bool insertCuiObject(CuiObject posObj, CuiObject obj, bool bImport, bool bBefore, CuiMenuCmdOp op)
        {
            if (obj == null)
                return false;
            CuiObject child = MakeChild(obj);
            if (child == null)
                return false;
            if (child == obj)
                child = obj.Copy((op & CuiMenuCmdOp.CuiCMO_Docoptype) != 0);
            int index = mItems.IndexOf(posObj);
            Insert(index < 0 ? mItems.Count : (bBefore ? index : index + 1), child);
            if (bImport && Database != null && obj.Database != null && obj.Database != Database)
                Database.ImportMacros(child, obj.Database);
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            if (obj == null || !mItems.Remove(obj))
                return false;
            obj.Parent = null;
            ChangeModifiedRev(true);
            return true;
        }
    }

    /// <summary>Writes a tree to XML and reads it back: one element a node, its text properties as attributes.</summary>
    internal static class CuiXml
    {
        private static IEnumerable<PropertyInfo> Stored(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p =>
                p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                && (p.PropertyType == typeof(string) || p.PropertyType == typeof(bool))
                && !p.IsDefined(typeof(XmlIgnoreAttribute), true));
        }

        public static XElement Write(CuiObject obj)
        {
            XElement element = new XElement(obj.GetType().Name);
            foreach (PropertyInfo p in Stored(obj.GetType()))
            {
                object value = p.GetValue(obj, null);
                if (value != null)
                    element.SetAttributeValue(p.Name, value);
            }
            CuiObjectContainer container = obj as CuiObjectContainer;
            if (container != null)
                foreach (CuiObject child in container)
                    element.Add(Write(child));
            return element;
        }

        public static CuiObject Read(XElement element)
        {
            Type type = typeof(CuiObject).Assembly.GetType("ZcUd." + element.Name.LocalName);
            if (type == null || !typeof(CuiObject).IsAssignableFrom(type))
                throw new FormatException("Unknown node " + element.Name);
            CuiObject obj = (CuiObject)Activator.CreateInstance(type);
            foreach (PropertyInfo p in Stored(type))
            {
                XAttribute attr = element.Attribute(p.Name);
                if (attr != null)
                    p.SetValue(obj, p.PropertyType == typeof(bool) ? (object)bool.Parse(attr.Value) : attr.Value, null);
            }
            CuiObjectContainer container = obj as CuiObjectContainer;
            foreach (XElement child in element.Elements())
                container.Add(Read(child));
            return obj;
        }
    }

    /// <summary>One customization file: its tree, its path and whether it has unsaved changes.</summary>
    public class Database
    {
        private readonly Dictionary<string, object> mImages = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private MenuGroup mMenuGroup;

        public Database(IDatabaseSet context)
        {
            DatabaseSetContext = context;
            PartialFiles = new List<string>();
        }

        public IDatabaseSet DatabaseSetContext { get; private set; }
        public string CuixFilePathName { get; set; }
        public bool Modified { get; set; }

        /// <summary>True for a file loaded as a partial file of a main one.</summary>
        public bool IsPartial { get; set; }

        /// <summary>Paths of the partial files that this (main) file loads.</summary>
        public List<string> PartialFiles { get; private set; }

        public MenuGroup MenuGroup
        {
            get { return mMenuGroup; }
            private set
            {
                mMenuGroup = value;
                value.Database = this;
            }
        }

        public string MenuGroupName { get { return MenuGroup == null ? null : MenuGroup.MenuGroupName; } }

        /// <summary>The folder that holds this file's images.</summary>
        public string CuixTempPath
        {
            get { return Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(CuixFilePathName ?? "")); }
        }

        public RibbonRoot RibbonRoot { get { return MenuGroup.OfType<RibbonRoot>().FirstOrDefault(); } }

        /// <summary>
        /// A menu group named CUSTOM with every root of the tree and a small sample: three commands,
        /// a workspace, a toolbar, a menu, a ribbon tab with one panel and a keyboard shortcut.
        /// </summary>
        public void buildDefaultData()
        {
            MacroGroup macros = new MacroGroup { PropName = "CUSTOM" };
            foreach (string command in new[] { "Line", "Circle", "Erase" })
                macros.Add(new MenuMacro { PropName = command, CommandName = command.ToUpperInvariant(), Command = "^C^C_" + command.ToLowerInvariant() });
            MenuMacro line = (MenuMacro)macros[0], circle = (MenuMacro)macros[1];

            Toolbar toolbar = new Toolbar { PropName = "Draw" };
            toolbar.Add(CuiMacroRefObject.For<ToolbarButton>(line));
            toolbar.Add(CuiMacroRefObject.For<ToolbarButton>(circle));
            toolbar.Add(new ToolbarControl { PropName = "Layer", Control = "LayerControl" });
            PopMenu menu = new PopMenu { PropName = "Draw" };
            menu.Add(CuiMacroRefObject.For<PopMenuItem>(line));
            menu.Add(CuiMacroRefObject.For<PopMenuItem>(circle));
            RibbonRow row = new RibbonRow { PropName = "Row" };
            foreach (MenuMacro macro in new[] { line, circle })
            {
                RibbonCommandButton button = CuiMacroRefObject.For<RibbonCommandButton>(macro);
                button.ButtonStyle = "TextOnly";
                row.Add(button);
            }
            RibbonPanelSource panel = new RibbonPanelSource { PropName = "Draw" };
            panel.Add(row);
            RibbonTabSource tab = new RibbonTabSource { PropName = "Home" };
            tab.Add(new RibbonPanelSourceReference { PropName = panel.PropName, PanelId = panel.UID });
            WorkspaceConfig workspace = new WorkspaceConfig { PropName = "Drafting" };
            workspace.Add(new WSToolbar { PropName = toolbar.PropName, RefUID = toolbar.UID });
            workspace.Add(new WSRibbonTabSourceReference { PropName = tab.PropName, RefUID = tab.UID });
            MenuAccelerator shortcut = CuiMacroRefObject.For<MenuAccelerator>(line);
            shortcut.Keys = "CTRL+L";

            MenuGroup group = new MenuGroup { PropName = "CUSTOM" };
            group.Add(Holding(new MacroGroupCollection { PropName = "MacroGroups" }, macros));
            group.Add(Holding(new WorkspaceRoot { PropName = "Workspaces" }, workspace));
            group.Add(Holding(new RibbonRoot { PropName = "Ribbon" },
                Holding(new RibbonTabSourceCollection { PropName = "Tabs" }, tab),
                Holding(new RibbonPanelSourceCollection { PropName = "Panels" }, panel)));
            group.Add(Holding(new ToolbarRoot { PropName = "Toolbars" }, toolbar));
            group.Add(Holding(new PopMenuRoot { PropName = "Menus" }, menu));
            group.Add(Holding(new AcceleratorRoot { PropName = "Keyboard Shortcuts" }, shortcut));
            MenuGroup = group;
        }

        private static CuiObjectContainer Holding(CuiObjectContainer container, params CuiObject[] items)
        {
            foreach (CuiObject item in items)
                container.Add(item);
            return container;
        }

        /// <summary>
        /// Saves the tree to path; saving to the file's own path clears Modified and, where the file
        /// was there, keeps its previous version beside it as name.bak.cuix.
        /// </summary>
        public FilerStatus write(string path)
        {
            XElement file = new XElement("CuiFile", new XAttribute("Partials", string.Join("|", PartialFiles)), CuiXml.Write(MenuGroup));
            bool bOwnPath = string.Equals(path, CuixFilePathName, StringComparison.OrdinalIgnoreCase);
            if (bOwnPath && File.Exists(path))
                File.Copy(path, Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + ".bak.cuix"), true);
            file.Save(path);
            if (bOwnPath)
                Modified = false;
            return FilerStatus.ErOk;
        }

        /// <summary>
        /// Loads the tree saved at path, which becomes this file's path; ErFileNotFound for a file it
        /// cannot open, ErInvalidFormat for any other that it cannot read.
        /// </summary>
        public FilerStatus read(string path)
        {
            if (!File.Exists(path))
                return FilerStatus.ErFileNotFound;
            try
            {
                XElement file = XElement.Load(path);
                MenuGroup group = CuiXml.Read(file.Elements().Single()) as MenuGroup;
                if (group == null)
                    return FilerStatus.ErInvalidFormat;
                MenuGroup = group;
                PartialFiles.Clear();
                PartialFiles.AddRange(((string)file.Attribute("Partials") ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return FilerStatus.ErFileNotFound;
            }
            catch (Exception)
            {
                return FilerStatus.ErInvalidFormat;
            }
            CuixFilePathName = path;
            Modified = false;
            return FilerStatus.ErOk;
        }

        public RibbonPanelSource GetRibbonPanelSource(string id)
        {
            return MenuGroup.SelfAndDescendants().OfType<RibbonPanelSource>().FirstOrDefault(p => p.UID == id);
        }

        public Workspace GetWorkspace(string name)
        {
            return MenuGroup.SelfAndDescendants().OfType<Workspace>().FirstOrDefault(w => w.PropName == name);
        }

        public MenuMacro GetMenuMarco(string macroId)
        {
            return MenuGroup.GetmMenuMarcoByMacroId(macroId);
        }

        /// <summary>Copies into this file the commands that obj refers to and that only source has.</summary>
        internal void ImportMacros(CuiObject obj, Database source)
        {
            MacroGroup target = MenuGroup.MacroGroups.OfType<MacroGroup>().FirstOrDefault();
            foreach (CuiMacroRefObject item in obj.SelfAndDescendants().OfType<CuiMacroRefObject>())
            {
                MenuMacro macro = source.GetMenuMarco(item.MenuMacroID);
                if (target != null && macro != null && GetMenuMarco(macro.UID) == null)
                    target.Add(macro.Copy(true));
            }
        }

        /// <summary>An image file of this file's image folder, read whole so that the file stays free.</summary>
        public System.Windows.Media.ImageSource getImageSouce(string name, System.Drawing.Size size)
        {
            object image;
            if (mImages.TryGetValue(name, out image))
                return (System.Windows.Media.ImageSource)image;
            string path = Path.Combine(CuixTempPath, name);
            if (!File.Exists(path))
                return null;
            System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(path);
            bitmap.DecodePixelWidth = size.Width;
            bitmap.EndInit();
            bitmap.Freeze();
            mImages[name] = bitmap;
            return bitmap;
        }

        /// <summary>Releases the images read from the image folder.</summary>
        public void closeImageFiles()
        {
            mImages.Clear();
        }
    }
}
