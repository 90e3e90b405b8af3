/*
 * Lists every MenuMacro and ToolbarControl of each database in a DatabaseSet as ListBox rows whose
 * Content is the CuiObject itself, and edits that model through the row's context menu. Init fills
 * the rows and stores the set, which newCommand later uses as a fallback. A row can be dragged out
 * as a copy under the "ZcUd.CuiObject_DRAG" format. Selecting a row broadcasts the object through
 * the shared message center. Renaming swaps a row's Content for an edit box and keeps the row and
 * object in two fields until the edit box calls back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZcUd;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// UCCommand.xaml 的交互逻辑
    /// 
    /// 命令列表：各文件的命令（菜单宏）及工具栏控件，可拖放到工具栏预览中
    /// </summary>
    public partial class UCCommand : UserControlBase
    {
        /// <summary>
        /// Shared static message center; selection and rename results are broadcast through it.
        /// </summary>
        private CWpfMessageCenter m_MsgCenter = ZwWpfHelp.m_MsgCenter;
        /// <summary>
        /// Kept from Init so that newCommand can fall back to FirstDatabase when its row holds no
        /// object; while still null, that fallback yields no group.
        /// </summary>
        private DatabaseSet mDatabaseSet;
        /// <summary>
        /// Press position relative to the root element, compared with the current position on each
        /// mouse move to decide when a drag starts.
        /// </summary>
        private Point mStartDragpoint;
        /// <summary>
        /// Row and object of the rename in progress, set by renameCommand and read by both
        /// InlineRename callbacks; a second renameCommand before the first ends overwrites them.
        /// </summary>
        private ListBoxItem mRenameItem;
        private CuiObject mRenameObject;

        public UCCommand()
        {
            InitializeComponent();
            CmdBtn.Content = CuiResourceUtil.GetString("ID_CUI3532");
            // ListMenu hands each command the row selected when the menu opens, or a fresh
            // ListBoxItem with null Content, so the public row methods below must cope with a row
            // that holds no CuiObject.
            listCommand.ContextMenu = ListMenu.Create(listCommand, command => new ZwListCommandContextMenuCommand(command),
                new CmdNewMenuMacroMenuCmd(this), new CmdRenameMenuCommand(this), new CmdCopyMenuCommand(),
                new CmdDuplicateMenuCommand(this), new CmdDeleteMenuCommand(this));
        }

        /// <summary>
        /// 列出dbSet中各文件的命令及工具栏控件
        /// </summary>
        public void Init(DatabaseSet dbSet)
        {
            mDatabaseSet = dbSet;
            // Clearing first lets Init be called again without duplicating rows.
            listCommand.Items.Clear();
            foreach (Database db in dbSet.NamedDicts.Values)
            {
                IEnumerable<CuiObject> all = db.MenuGroup.SelfAndDescendants();
                // Within each database all macros come first, then all toolbar controls; Cast
                // lifts the macro sequence to CuiObject so the two sequences can be joined.
                foreach (CuiObject obj in all.OfType<MenuMacro>().Cast<CuiObject>().Concat(all.OfType<ToolbarControl>()))
                {
                    listCommand.Items.Add(NewRow(obj));
                }
            }
        }

        private ListBoxItem NewRow(CuiObject obj)
        {
            ListBoxItem lbItem = new ListBoxItem();
            lbItem.Content = obj;
            // Preview events are used so the handlers see the press and the move before the
            // ListBoxItem handles them itself.
            lbItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(lbItem_PreviewMouseLeftButtonDown);
            lbItem.PreviewMouseMove += new MouseEventHandler(lbItem_PreviewMouseMove);
            return lbItem;
        }

        private void lbItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mStartDragpoint = e.GetPosition(null);
        }

        private void lbItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Vector diff = mStartDragpoint - e.GetPosition(null);
            ListBoxItem lbItem = sender as ListBoxItem;
            // While a row is being renamed its Content is the edit box, so this check also stops
            // that row from being dragged.
            if (e.LeftButton != MouseButtonState.Pressed || !(lbItem.Content is CuiObject))
                return;
            // The drag starts only once the pointer has moved beyond the system minimum drag
            // distance on either axis, so a plain click only selects.
            if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                // For a ToolbarControl the as-cast yields null, so DragMenuMacro is cleared rather
                // than left holding an earlier macro.
                CmdDraghelper.GetDraghelper().DragMenuMacro = lbItem.Content as MenuMacro;
                DataObject objData = new DataObject();
                // Drop targets must read the payload under this exact format string.
                objData.SetData("ZcUd.CuiObject_DRAG", lbItem.Content);
                DragDrop.DoDragDrop(lbItem, objData, DragDropEffects.Copy);
            }
        }

        private void listCommand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBoxItem lbItem = listCommand.SelectedItem as ListBoxItem;
            // Ignores a cleared selection and a row that is under rename.
            if (lbItem == null || !(lbItem.Content is CuiObject))
                return;

            // OBJECT_SELECTCHANGE carries this control as lParam; INFORMATION_SET goes to
            // UCInformation, which shows the object's title and text when it is an
            // ICuiInformation.
            m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.OBJECT_SELECTCHANGE, lbItem.Content, this);
            m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.INFORMATION_SET, lbItem.Content, null);
            if (lbItem.Content is ICuiCommand)
                m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.COMMAND_SELECT, lbItem.Content, null);
        }

        /// <summary>
        /// 在行lbItem的命令组中（无行时为第一个文件的第一个命令组）新建命令
        /// </summary>
        public bool newCommand(ListBoxItem lbItem)
        {
            CuiObject obj = lbItem.Content as CuiObject;
            MacroGroup group = obj == null ? null : obj.Parent as MacroGroup;
            // With a placeholder row, obj is null, so db becomes the first database of the set and
            // group becomes its first MacroGroup. With a toolbar control, whose parent is not a
            // MacroGroup, the search uses that control's own database.
            Database db = obj != null ? obj.Database : (mDatabaseSet == null ? null : mDatabaseSet.FirstDatabase);
            if (group == null && db != null)
                group = db.MenuGroup.MacroGroups.OfType<MacroGroup>().FirstOrDefault();
            if (group == null)
                return false;

            MenuMacro macro = new MenuMacro();
            // The numeric suffix is the group's child count plus one; for example, a group with 3
            // children names the new macro with suffix 4. The name is not checked against existing
            // names.
            macro.PropName = CuiResourceUtil.GetString("ID_CUI3407") + (group.ChildCount + 1);
            macro.Command = "^C^C";
            group.Add(macro);
            // Marks the group as changed so the edit counts as unsaved.
            group.ChangeModifiedRev(true);
            ShowNewRow(lbItem, macro);
            return true;
        }

        public bool renameCommand(ListBoxItem lbItem)
        {
            CuiObject obj = lbItem.Content as CuiObject;
            if (obj == null)
                return false;

            mRenameItem = lbItem;
            mRenameObject = obj;
            // The template is cleared so the edit box is shown as itself instead of being rendered
            // through the template meant for the object.
            lbItem.ContentTemplate = null;
            lbItem.Content = InlineRename.Begin(obj.PropName, new Action<string>(RenameCommand), new Action(EndRenameCommand));
            return true;
        }

        /// <summary>
        /// Runs only when InlineRename commits non-empty text. The row is restored before
        /// CUISTRUCT_CHANGE is sent.
        /// </summary>
        private void RenameCommand(string strName)
        {
            mRenameObject.PropName = strName;
            mRenameObject.ChangeModifiedRev(true);
            EndRenameCommand();
            m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.CUISTRUCT_CHANGE, mRenameObject, null);
        }

        /// <summary>
        /// 结束重命名：行重新显示命令
        /// </summary>
        private void EndRenameCommand()
        {
            mRenameItem.Content = mRenameObject;
            // ClearValue drops the local null set by renameCommand, so the row's template comes
            // back from its style or XAML. The same method also serves as the cancel callback.
            mRenameItem.ClearValue(ContentControl.ContentTemplateProperty);
        }

        public bool duplicateCommand(ListBoxItem lbItem)
        {
            CuiObject obj = lbItem.Content as CuiObject;
            CuiObjectContainer parent = obj == null ? null : obj.Parent as CuiObjectContainer;
            if (parent == null || !parent.insertCuiObject(obj, obj, false, false, CuiMenuCmdOp.CuiCMO_NewObject | CuiMenuCmdOp.CuiCMO_ChildObject))
                return false;

            // The copy is read back as the item that directly follows the original in its parent.
            ShowNewRow(lbItem, parent[parent.ToList().IndexOf(obj) + 1]);
            return true;
        }

        public bool deleteCommand(ListBoxItem lbItem)
        {
            CuiObject obj = lbItem.Content as CuiObject;
            // The model is changed first; if removeCuiObject fails, the row stays and false is
            // returned.
            if (obj == null || obj.Parent == null || !obj.Parent.removeCuiObject(obj))
                return false;

            listCommand.Items.Remove(lbItem);
            return true;
        }

        private void ShowNewRow(ListBoxItem lbItem, CuiObject obj)
        {
            ListBoxItem newItem = NewRow(obj);
            // For a placeholder row that is not in the list, IndexOf returns -1, so the new row
            // goes in at position 0.
            listCommand.Items.Insert(listCommand.Items.IndexOf(lbItem) + 1, newItem);
            newItem.IsSelected = true;
            newItem.BringIntoView();
        }
    }

    /// <summary>
    /// 列表右键菜单：各命令以打开菜单时选中的行（无选中行时为空行）为参数
    /// </summary>
    internal static class ListMenu
    {
        public static ContextMenu Create(ListBox listBox, Func<CuiObjectMenuCommand, ICommand> wrap, params CuiObjectMenuCommand[] commands)
        {
            ContextMenu menu = new ContextMenu();
            // The ListBox is kept in Tag because the static Opened handler has no other way to
            // reach it.
            menu.Tag = listBox;
            foreach (CuiObjectMenuCommand command in commands)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = command.Header;
                menuItem.Command = wrap(command);
                menu.Items.Add(menuItem);
            }
            menu.Opened += new RoutedEventHandler(menu_Opened);
            return menu;
        }

        private static void menu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu menu = sender as ContextMenu;
            // Items holds ListBoxItems directly, so SelectedItem is the row itself.
            object row = (menu.Tag as ListBox).SelectedItem;
            if (row == null)
                row = new ListBoxItem();
            // Parameters are reset on every opening, so each command sees the row selected at that
            // moment.
            foreach (MenuItem item in menu.Items)
                item.CommandParameter = row;
        }
    }
}
