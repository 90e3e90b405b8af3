/*
 * Turns the CUI object tree into WPF tree nodes, each tied both ways to its CuiObject. Building a
 * node recursively builds its whole subtree, leaving out MacroGroupCollection children, and sends
 * UITREE_ADD for every node created. UpdateNode later reconciles a subtree with the model and
 * reuses nodes whose objects still exist. Root nodes offer file operations: restore from backup,
 * reset from cache, and loading or unloading partial files. Each successful file operation reloads
 * or changes databases and then sends CUISTRUCT_CHANGE. InlineRename supplies the edit box used
 * here for in-place renaming and by the command list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ZcUd;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// UI定制树节点：每个节点对应一个CuiObject
    /// 
    /// Tag is the object and the object's CuiObjectEntityNode is this node; Header is the object's
    /// name, shown beside the icon that TreeViewIconConverter picks.
    /// </summary>
    public class ZwTreeViewItem : TreeViewItemBase
    {
        /// <summary>
        /// One template is shared by all nodes and built on first use.
        /// </summary>
        private static DataTemplate gHeaderTemplate;

        public ZwTreeViewItem(CuiObject obj)
        {
            Tag = obj;
            // The back-pointer must follow Tag; ReadCUIX sets both again when the database's
            // MenuGroup is replaced.
            obj.CuiObjectEntityNode = this;
            Header = NodeName;
            HeaderTemplate = HeaderWithIcon;
            // Sent before the children are built, so a parent is announced before its descendants.
            ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.UITREE_ADD, this, null);
            foreach (CuiObject child in Children(obj))
                Items.Add(new ZwTreeViewItem(child));

            // The menu starts empty; ContextMenu_Opened fills it each time it opens.
            ContextMenu = new ContextMenu();
            ContextMenu.Opened += new RoutedEventHandler(ContextMenu_Opened);
        }

        /// <summary>
        /// 图标与名称
        /// </summary>
        private static DataTemplate HeaderWithIcon
        {
            get
            {
                if (gHeaderTemplate == null)
                {
                    FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
                    panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
                    FrameworkElementFactory icon = new FrameworkElementFactory(typeof(Image));
                    icon.SetValue(Image.WidthProperty, 16.0);
                    icon.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 4, 0));
                    Binding iconBinding = new Binding("Tag");
                    // The icon binds to Tag on the nearest TreeViewItem ancestor, which is this
                    // node's CuiObject, and the converter turns that object into an image.
                    iconBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TreeViewItem), 1);
                    iconBinding.Converter = new TreeViewIconConverter();
                    icon.SetBinding(Image.SourceProperty, iconBinding);
                    FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
                    // An empty Binding shows the data context, which for a HeaderTemplate is the
                    // Header string.
                    text.SetBinding(TextBlock.TextProperty, new Binding());
                    panel.AppendChild(icon);
                    panel.AppendChild(text);
                    gHeaderTemplate = new DataTemplate();
                    gHeaderTemplate.VisualTree = panel;
                }
                return gHeaderTemplate;
            }
        }

        /// <summary>
        /// 树中显示的子对象（命令组在命令列表中显示）
        /// </summary>
        private static IEnumerable<CuiObject> Children(CuiObject obj)
        {
            CuiObjectContainer container = obj as CuiObjectContainer;
            if (container == null)
                return Enumerable.Empty<CuiObject>();
            return container.Where(child => !(child is MacroGroupCollection));
        }

        private CuiObject CuiObj
        {
            get { return Tag as CuiObject; }
        }

        /// <summary>
        /// 节点显示的名称：对象的名称，无名称时为其类型
        /// </summary>
        private string NodeName
        {
            // A null PropName falls back to Name; an empty PropName is still used as it is.
            get { return CuiObj.PropName != null ? CuiObj.PropName : CuiObj.Name; }
        }

        /// <summary>
        /// 按对象更新节点名称及子节点，保留仍存在对象的节点
        /// </summary>
        public void UpdateNode()
        {
            Header = NodeName;
            // A snapshot is taken before Items is cleared so existing nodes can be added back. For
            // example, old children A and B with model children B and C keep B's node (updated
            // recursively), drop A's node and build a new node for C.
            List<ZwTreeViewItem> oldItems = Items.OfType<ZwTreeViewItem>().ToList();
            Items.Clear();
            foreach (CuiObject child in Children(CuiObj))
            {
                // Tag is typed as object, so == compares references: a node is reused only for the
                // very same object.
                ZwTreeViewItem item = oldItems.FirstOrDefault(node => node.Tag == child);
                if (item == null)
                    item = new ZwTreeViewItem(child);
                else
                    item.UpdateNode();
                Items.Add(item);
            }
        }

        /// <summary>
        /// 需要获得焦点的子节点：bSelf为obj的节点，否则为其前(bBefore)或后一个节点；obj不是子对象时为最后一个子节点
        /// </summary>
        public ZwTreeViewItem NeedFocusedNode(CuiObject obj, bool bSelf, bool bBefore)
        {
            // Example with nodes A, B, C: obj = B gives B when bSelf, A when bBefore, and C
            // otherwise. obj = C with bBefore false gives null. An obj that is not a child gives
            // null when bSelf and C otherwise.
            List<ZwTreeViewItem> nodes = Items.OfType<ZwTreeViewItem>().ToList();
            int nIndex = nodes.FindIndex(node => node.Tag == obj);
            if (bSelf)
                return nIndex < 0 ? null : nodes[nIndex];
            if (nIndex < 0)
                return nodes.LastOrDefault();
            nIndex += bBefore ? -1 : 1;
            return (nIndex >= 0 && nIndex < nodes.Count) ? nodes[nIndex] : null;
        }

        /// <summary>
        /// 删除本节点后应选中的节点：后一个兄弟节点，其次前一个，再次父节点
        /// </summary>
        public ZwTreeViewItem GetNextSelectedItem()
        {
            // The parent is either the TreeView or another node.
            ItemsControl parent = ItemsControl.ItemsControlFromItemContainer(this);
            if (parent == null)
                return null;
            int nIndex = parent.Items.IndexOf(this);
            if (nIndex + 1 < parent.Items.Count)
                return parent.Items[nIndex + 1] as ZwTreeViewItem;
            if (nIndex > 0)
                return parent.Items[nIndex - 1] as ZwTreeViewItem;
            // A root that is the TreeView's only item gets null here, because the TreeView is not
            // a ZwTreeViewItem.
            return parent as ZwTreeViewItem;
        }

        /// <summary>
        /// 就地重命名
        /// </summary>
        public bool IsRename
        {
            // InlineRename.Begin returns a TextBox, so a TextBox header means a rename is under
            // way.
            get { return Header is TextBox; }
            set
            {
                // Setting false has no effect; a rename ends only through the InlineRename
                // callbacks.
                if (!value || IsRename)
                    return;
                // The icon template is dropped so the edit box is shown directly in the header.
                HeaderTemplate = null;
                Header = InlineRename.Begin(CuiObj.PropName, new Action<string>(Rename), new Action(EndRename));
            }
        }

        private void Rename(string strName)
        {
            CuiObj.PropName = strName;
            CuiObj.ChangeModifiedRev(true);
            EndRename();
            // Broadcast only on commit, and only after the header shows the name again.
            ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.CUISTRUCT_CHANGE, CuiObj, null);
        }

        /// <summary>
        /// 结束重命名：重新显示图标与名称
        /// </summary>
        private void EndRename()
        {
            Header = CuiObj.PropName;
            HeaderTemplate = HeaderWithIcon;
        }

        private string CuixFile
        {
            get { return CuiObj.Database.CuixFilePathName; }
        }

        /// <summary>
        /// 从文件旁的 名称.bak.cuix 恢复
        /// </summary>
        public bool RestoreCUIX()
        {
            // For example, dir/main.cuix is restored from dir/main.bak.cuix.
            return ReadCUIX(Path.Combine(Path.GetDirectoryName(CuixFile), Path.GetFileNameWithoutExtension(CuixFile) + ".bak.cuix"));
        }

        /// <summary>
        /// 重置为UserDataCachePath中保存的原始文件
        /// </summary>
        public bool ResetCUIX()
        {
            // The path is built by plain string concatenation, so UserDataCachePath has to end
            // with a separator.
            return ReadCUIX(Manager.GetManager().UserDataCachePath + Path.GetFileName(CuixFile));
        }

        /// <summary>
        /// 将strFile的内容读入本节点的文件（文件路径不变，待保存）
        /// </summary>
        private bool ReadCUIX(string strFile)
        {
            Database db = CuiObj.Database;
            string strPath = db.CuixFilePathName;
            if (db.read(strFile) != FilerStatus.ErOk)
                return false;

            // This restores the path saved before read, so the database still names this node's
            // own file; Modified marks the loaded content as unsaved.
            db.CuixFilePathName = strPath;
            db.Modified = true;
            Tag = db.MenuGroup;
            // After read, Tag and the back-pointer are pointed at the database's current
            // MenuGroup, because UpdateNode walks the children of CuiObj.
            db.MenuGroup.CuiObjectEntityNode = this;
            UpdateNode();
            ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.CUISTRUCT_CHANGE, db.MenuGroup, null);
            return true;
        }

        /// <summary>
        /// 选择CUIX文件，作为主文件的部分文件加载并显示其根节点
        /// </summary>
        public bool LoadPartCustomCUIFile()
        {
            Database main = CuiObj.Database;
            DatabaseSet dbSet = main.DatabaseSetContext as DatabaseSet;
            // Null when this node does not sit inside a UCMenuTree's visual tree; in that case
            // nothing is loaded.
            UCMenuTree menuTree = ZwWpfHelp.FindVisualParent<UCMenuTree>(this);
            if (dbSet == null || menuTree == null)
                return false;

            System.Windows.Forms.OpenFileDialog dlgOpen = new System.Windows.Forms.OpenFileDialog();
            dlgOpen.Filter = CuiResourceUtil.GetString("ID_CUI4006") + "(*.cuix)|*.cuix";
            if (System.Windows.Forms.DialogResult.OK != dlgOpen.ShowDialog())
                return false;

            Database db = new Database(dbSet);
            // The file must both read successfully and register in the set; otherwise nothing else
            // changes.
            if (db.read(dlgOpen.FileName) != FilerStatus.ErOk || !dbSet.addDatabase(dlgOpen.FileName, db))
                return false;

            db.IsPartial = true;
            // The dialog gives a full path. UnLoadPartialCUIXFile matches entries against the main
            // file's folder, and Path.Combine keeps a rooted entry as it is.
            main.PartialFiles.Add(dlgOpen.FileName);
            main.Modified = true;
            menuTree.AddRoot(db);
            ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.CUISTRUCT_CHANGE, db.MenuGroup, null);
            return true;
        }

        /// <summary>
        /// 从主文件卸载本部分文件
        /// </summary>
        public bool UnLoadPartialCUIXFile()
        {
            Database db = CuiObj.Database;
            DatabaseSet dbSet = db.DatabaseSetContext as DatabaseSet;
            UCMenuTree menuTree = ZwWpfHelp.FindVisualParent<UCMenuTree>(this);
            // Only partial files can be unloaded, and removeDatabase must return the removed
            // database.
            if (dbSet == null || menuTree == null || !db.IsPartial || dbSet.removeDatabase(db) == null)
                return false;

            Database main = dbSet.FirstDatabase;
            // The first database is treated as the main file and is updated only when it is not
            // itself partial.
            if (main != null && !main.IsPartial)
            {
                string strMainFolder = Path.GetDirectoryName(main.CuixFilePathName);
                // Example: the entry parts/a.cuix under the main folder dir resolves to
                // dir/parts/a.cuix and is removed if it equals this file's full path, ignoring
                // case.
                main.PartialFiles.RemoveAll(file => string.Equals(Path.GetFullPath(Path.Combine(strMainFolder, file)),
                    Path.GetFullPath(db.CuixFilePathName), StringComparison.OrdinalIgnoreCase));
                main.Modified = true;
            }
            menuTree.RemoveRoot(this);
            // The payload is null because the removed file's objects are no longer in the set.
            ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.CUISTRUCT_CHANGE, null, null);
            return true;
        }

        /// <summary>
        /// 按节点类型生成右键菜单
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            List<CuiObjectMenuCommand> commands = new List<CuiObjectMenuCommand>();
            CuiObject obj = CuiObj;
            if (obj is MenuGroup)
            {
                commands.Add(new RestoreCUIXMenuCmd(obj));
                commands.Add(new ResetCUIXMenuCmd(obj));
                DatabaseSet dbSet = obj.Database.DatabaseSetContext as DatabaseSet;
                // Root nodes of a main file offer Load, and partial roots offer Unload only while
                // the first database is a non-partial main file.
                if (!obj.Database.IsPartial)
                    commands.Add(new LoadPartialCUIXMenuCmd());
                else if (dbSet != null && dbSet.FirstDatabase != null && !dbSet.FirstDatabase.IsPartial)
                    commands.Add(new UnLoadPartialCUIXMenuCmd(obj));
                commands.Add(new SaveAsPartialCUIXMenuCmd());
            }
            else
            {
                commands.Add(new CuiObjectRenameMenuCommand());
                commands.Add(new CuiObjectCopyMenuCommand());
                commands.Add(new CuiObjectDuplicateMenuCommand());
                CuiObjectPasteMenuCommand paste = new CuiObjectPasteMenuCommand();
                // Paste is shown but disabled unless the copy buffer holds a CuiObject.
                paste.IsDisable = !(CuiUCHelp.mCopyNode is CuiObject);
                commands.Add(paste);
                if (obj is WorkspaceConfig)
                {
                    commands.Add(new CuiObjectWorkspaceDefineMenuCommand());
                    commands.Add(new CuiObjectQuitWSDefineMenuCommand());
                }
                if (obj is WSReference)
                    commands.Add(new CuiObjectDeleteFromWorkspaceMenuCommand());
                if (obj is RibbonTabSource)
                    commands.Add(new CuiObjectRibbonTabSelectorsMenuCommand());
            }

            // The menu is rebuilt on every opening so it reflects the current partial flags and
            // copy buffer.
            ContextMenu.Items.Clear();
            foreach (CuiObjectMenuCommand command in commands)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = command.Header;
                menuItem.Command = new ZwTreeViewItemContextMenuCommand(command, true);
                // Every command receives this node as its parameter.
                menuItem.CommandParameter = this;
                menuItem.IsEnabled = !command.IsDisable;
                ContextMenu.Items.Add(menuItem);
            }
        }
    }

    /// <summary>
    /// 就地重命名的编辑框：回车或失去焦点时确认，Esc取消
    /// </summary>
    internal class InlineRename
    {
        private TextBox mBox = new TextBox();
        private Action<string> mOnCommit;
        private Action mOnCancel;
        /// <summary>
        /// Set by the first Finish; later Enter, Esc or focus-loss events then do nothing, so
        /// exactly one of the two callbacks runs.
        /// </summary>
        private bool mbDone = false;

        private InlineRename(string strName, Action<string> onCommit, Action onCancel)
        {
            mOnCommit = onCommit;
            mOnCancel = onCancel;
            mBox.Text = strName;
            mBox.MinWidth = 80;
            mBox.KeyDown += new KeyEventHandler(mBox_KeyDown);
            mBox.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(mBox_LostKeyboardFocus);
            mBox.Loaded += new RoutedEventHandler(mBox_Loaded);
        }

        public static TextBox Begin(string strName, Action<string> onCommit, Action onCancel)
        {
            return new InlineRename(strName, onCommit, onCancel).mBox;
        }

        private void Finish(bool bCommit)
        {
            if (mbDone)
                return;
            mbDone = true;
            // Empty text counts as a cancel; text made only of spaces still commits.
            if (bCommit && !string.IsNullOrEmpty(mBox.Text))
                mOnCommit(mBox.Text);
            else
                mOnCancel();
        }

        private void mBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                Finish(e.Key == Key.Enter);
                // Handled keeps Enter and Esc from also reaching the surrounding tree or list.
                e.Handled = true;
            }
        }

        private void mBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Clicking elsewhere commits, in the same way as Enter.
            Finish(true);
        }

        private void mBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is taken on Loaded because the box can only take focus once it is in the
            // visual tree; selecting all text lets typing replace the old name.
            mBox.Focus();
            mBox.SelectAll();
        }
    }
}
