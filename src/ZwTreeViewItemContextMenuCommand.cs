/*
 * Implements the tree-view side of the customization context menus. A thin ICommand wrapper
 * forwards tree-item actions to a CuiObjectMenuCommand, and CuiDlgMenuCmdBase subclasses carry out
 * each menu kind against the ZwTreeViewItem passed in, whose Tag holds the CuiObject. Restore and
 * reset build their headers from the menu group name and set IsDisable when constructed, depending
 * on whether a backup or cached CUIX file exists. Copy, duplicate and paste share the static
 * CuiUCHelp.mCopyNode slot, so paste uses whatever was stored last. Structural edits refresh the
 * parent tree node and move focus, and several actions notify other views through the shared WPF
 * message center.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using ZcUd;

namespace SollaTro
{
    /// <summary>
    /// ZwTreeViewItem对象的右键菜单命令基类
    /// </summary>
    public partial class ZwTreeViewItemContextMenuCommand : ICommand 
    {
        #region properties
        protected CuiObjectMenuCommand mCuiCommand = null;
        protected bool mbCmdFromDB = true;
        #endregion

        /// <summary>
        /// The wrapper stores the flag alongside the command; only the command is consulted by
        /// Execute and CanExecute.
        /// </summary>
        public ZwTreeViewItemContextMenuCommand(CuiObjectMenuCommand cuiCommand, bool bCmdFromDB)
        {
            mCuiCommand = cuiCommand;
            mbCmdFromDB = bCmdFromDB;
        }

        #region ICommand成员

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            if (null == mCuiCommand)
                return;

            // The is test also fails for null, so this single check covers a missing parameter.
            // The item is then forwarded as the original object, without casting.
            if (!(parameter is ZwTreeViewItem))
                return;

            mCuiCommand.Execute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            if (null == mCuiCommand)
                return false;

            // CanExecute does no type check, unlike Execute, so the wrapped command decides for
            // any parameter.
            return mCuiCommand.CanExecute(parameter);
        }

        #endregion
    }

    /// <summary>
    /// Restore is enabled only when a backup file sits beside the loaded CUIX file. The header
    /// names the menu group, so the user sees which file would be restored.
    /// </summary>
    public class RestoreCUIXMenuCmd : CuiDlgMenuCmdBase
    {
        public RestoreCUIXMenuCmd(ZcUd.CuiObject dbObj)
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_RESTORE_CUIX)
        {
            if (null != dbObj)
            {
                ZcUd.Database db = dbObj.Database;

                if ((null != db) && (null != db.MenuGroup))
                {
                    // The group name gets a .CUIX suffix before formatting; for example, group
                    // MYMENU inserts MYMENU.CUIX into the resource text.
                    this.Header = string.Format(CuiResourceUtil.GetString("ID_CUI3525"), db.MenuGroup.MenuGroupName + ".CUIX");

                    string strMGName = db.CuixFilePathName;
                    if (null != strMGName)
                    {
                        string strName = System.IO.Path.GetFileNameWithoutExtension(strMGName);
                        // The backup path keeps the directory and base name and replaces the
                        // extension. For example, dir\custom.cuix becomes dir\custom.bak.cuix.
                        string strPath = System.IO.Path.GetDirectoryName(strMGName) + "\\";

                        strMGName = strPath + strName + ".bak.cuix";

                        // IsDisable is assigned only when the database, menu group and file path
                        // are all present. Otherwise it keeps whatever value the base object
                        // starts with.
                        if (!System.IO.File.Exists(strMGName))
                        {
                            this.IsDisable = true;
                            return;
                        }
                        else
                        {
                            this.IsDisable = false;
                        }
                    }
                }

            }
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ZwTreeViewItem))
                return false;

            // The result is whatever the tree item reports from its own restore.
            return (parameter as ZwTreeViewItem).RestoreCUIX();
        }
    }

    /// <summary>
    /// Reset is enabled only when a file of the same name exists in the manager's user data cache.
    /// </summary>
    public class ResetCUIXMenuCmd : CuiDlgMenuCmdBase
    {
        public ResetCUIXMenuCmd(ZcUd.CuiObject dbObj)
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_RESET_CUIX)
        {
            if (null != dbObj)
            {
                ZcUd.Database db = dbObj.Database;

                if ((null != db) && (null != db.MenuGroup))
                {
                    this.Header = string.Format(CuiResourceUtil.GetString("ID_CUI3526"), db.MenuGroup.MenuGroupName + ".CUIX");

                    Manager mgr = Manager.GetManager();
                    if (null != mgr)
                    {
                        string strMGName = db.CuixFilePathName;
                        string strBuffer = System.IO.Path.GetFileName(strMGName);
                        // The cache path and file name are joined by plain concatenation, so the
                        // cache path must already end with a separator. For example, cache
                        // dir\Cache\ plus custom.cuix gives dir\Cache\custom.cuix.
                        strMGName = mgr.UserDataCachePath + strBuffer;

                        // A missing cached copy disables the reset entry, and construction stops
                        // there.
                        if (!System.IO.File.Exists(strMGName))
                        {
                            this.IsDisable = true;
                            return;
                        }
                        else
                        {
                            this.IsDisable = false;
                        }
                    }
                }

            }
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ZwTreeViewItem))
                return false;

            // Resetting is carried out by the tree item; this command only routes the call.
            return (parameter as ZwTreeViewItem).ResetCUIX();
        }
    }

    /// <summary>
    /// 对象节点重命名菜单命令
    /// CUI_CMD_RENAME
    /// </summary>
    public class CuiObjectRenameMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectRenameMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_RENAME)
        {
        }

			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}

			/// <summary>
			/// 执行菜单命令
			/// </summary>
			public override bool Execute(object parameter)
			{
                if (parameter == null)
                    return false;

                if (!(parameter is ZwTreeViewItem))
                    return false;

                (parameter as ZwTreeViewItem).IsRename = true;

                // The command returns false even after switching the item into rename mode, so its
                // result does not show whether editing began.
                return false;
            }
    }

    /// <summary>
    /// 对象节点复制菜单命令
    /// CUI_CMD_COPY
    /// </summary>
    public class CuiObjectCopyMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectCopyMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_COPY)
        {
        }

			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}

        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ZwTreeViewItem))
                return false;

            ZwTreeViewItem lbItem = parameter as ZwTreeViewItem ;
            if (null == lbItem)
                return false;

            // Tree items keep their CuiObject in Tag, whereas list entries in the dialog keep it
            // in Content.
            CuiObject buff = lbItem.Tag as CuiObject ;
            if (null == buff)
                return false;


            // This shares the static slot with the list copy command. Unlike that command, it
            // returns false after storing.
            CuiUCHelp.mCopyNode = buff;
            return false;
        }
    }

    /// <summary>
    /// 对象节点重复菜单命令
    /// CUI_CMD_DUPLICATE_MENU_MACRO_MENU
    /// </summary>
    public class CuiObjectDuplicateMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectDuplicateMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_DUPLICATE_MENU_MACRO_MENU)
        {
        }

			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}
			/// <summary>
			/// 执行菜单命令
			/// </summary>
			public override bool Execute(object parameter)
			{
                if (parameter == null)
                    return false;

                if (!(parameter is ZwTreeViewItem))
                    return false;

                ZwTreeViewItem lbItem = parameter as ZwTreeViewItem;
                if (null == lbItem)
                    return false;

                CuiObject buff = lbItem.Tag as CuiObject;
                if (null == buff)
                    return false;

                // Duplicate also overwrites the copy slot, so a later paste inserts the duplicated
                // object again.
                CuiUCHelp.mCopyNode = buff;


                // Only an item whose parent is a ZwTreeViewItem holding a CuiObject can be
                // duplicated. Any other parent ends the command with false, after the copy slot
                // has already been set.
                ZwTreeViewItem lbItemParent = lbItem.Parent as ZwTreeViewItem;
                if (null == lbItemParent)
                    return false;

                CuiObject cuiObjParent = lbItemParent.Tag as CuiObject;
                if (null == cuiObjParent)
                    return false;

                // The original object is passed both as the position argument and as the object to
                // insert, with the new-object and child-object options combined.
                if ( cuiObjParent.canInsertCuiObject(buff, true) )
                {
                    if (cuiObjParent.insertCuiObject(buff, buff, true, false, CuiMenuCmdOp.CuiCMO_NewObject | CuiMenuCmdOp.CuiCMO_ChildObject))
                    {
                        // The parent node is refreshed first; then the node for the original
                        // object is looked up and focused if one is found.
                        lbItemParent.UpdateNode();

                        ZwTreeViewItem item = lbItemParent.NeedFocusedNode(buff, false, false);
                        if (null != item)
                        {
                            item.Focus();
                        }

                        return true;
                    }
                }

                return false;
            }
    }

    /// <summary>
    /// 对象节点粘贴菜单命令
    /// </summary>
    public class CuiObjectPasteMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectPasteMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_PASTE)
        {
        }

			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}

			/// <summary>
			/// 执行菜单命令
			/// </summary>
			public override bool Execute(object parameter)
			{
                if (parameter == null)
                    return false;

                if (!(parameter is ZwTreeViewItem))
                    return false;

                ZwTreeViewItem lbItem = parameter as ZwTreeViewItem;
                if (null == lbItem)
                    return false;

                CuiObject buffSelf = lbItem.Tag as CuiObject;
                if (null == buffSelf)
                    return false;

                ZwTreeViewItem treeParent = null;
                CuiObject objInsert = null;


                // A container receives the pasted object inside itself with a null position. For a
                // leaf, the leaf's parent becomes the target, and the leaf is passed as the insert
                // position.
                if (buffSelf.IsContainer)   // 本身是容器
                {
                    treeParent = lbItem;    // 粘贴到本身
                    objInsert = null;
                }
                else
                {
                    treeParent = lbItem.Parent as ZwTreeViewItem;   // 父节点的容器
                    objInsert = buffSelf;                           // 选择节点后插入
                }

                ZwTreeViewItem lbItemParent = treeParent;  // 于本身是容器
                if (null == lbItemParent)
                    return false;

                CuiObject cuiObjParent = lbItemParent.Tag as CuiObject;
                if (null == cuiObjParent)
                    return false;

                // This holds whatever copy or duplicate stored last; paste relies on one of them
                // having run first, because the slot is used below without a check.
                CuiObject mCopyNode = CuiUCHelp.mCopyNode as CuiObject;

                CuiMenuCmdOp nCopyOption = CuiMenuCmdOp.CuiCMO_NewObject | CuiMenuCmdOp.CuiCMO_ChildObject;

                Database dbSelf = cuiObjParent.Database;
                Database dbCopy = mCopyNode.Database;

                if ((null != dbSelf) && (null != dbCopy))
                {
                    // The default option creates a new child object. A PopMenu pasted into a
                    // different menu group switches to the single CuiCMO_Docoptype option instead;
                    // for example, a pop menu copied from group A and pasted under group B.
                    if ((dbSelf.MenuGroupName != dbCopy.MenuGroupName) && (mCopyNode is PopMenu ))
                    {
                        nCopyOption = CuiMenuCmdOp.CuiCMO_Docoptype;
                    }
                }

                if (cuiObjParent.insertCuiObject(objInsert, mCopyNode, true, false, nCopyOption))
                {
                    lbItemParent.UpdateNode();

                    // The node looked up is the one for the paste position, not for the pasted
                    // object; when pasting into a container, that position is null.
                    ZwTreeViewItem item = lbItemParent.NeedFocusedNode(objInsert, false, false);
                    if (null != item)
                    {
                        item.IsSelected = true;
                        item.BringIntoView();
                        item.Focus();
                    }
                  
                    // When the target is a DialogBoxLauncher that has an entity node, that node is
                    // selected without focus, and listeners are told it was selected.
                    if ((buffSelf is DialogBoxLauncher) &&
                        (null != buffSelf.CuiObjectEntityNode))
                    {
                        ZwTreeViewItem tree = buffSelf.CuiObjectEntityNode as ZwTreeViewItem;
                        if (null != tree)
                        {
                            // 只选中
                            tree.IsSelected = true;
                            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, ZwRibbonBase.MsgType.RibbonTree_UIDLG_SELECTED, buffSelf, null);

                        }
                    }

                    return true;
                }

                return false;
            }
    }

    /// <summary>
    /// 快捷键删除菜单命令
    /// CUI_CMD_DELETE_ACCELERATOR
    /// </summary>
    public class AcceleratorDeleteMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 快捷键列表
        /// </summary>
        protected System.Windows.Controls.ListBox mListBox = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AcceleratorDeleteMenuCommand(System.Windows.Controls.ListBox listBox)
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_DELETE)
        {
            // The list box may be null; a successful delete then skips removing the list entry.
            mListBox = listBox;
        }

			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}

			/// <summary>
			/// 执行菜单命令
			/// </summary>
			public override bool Execute(object parameter)
			{
                // Confirmation comes before any parameter checks. Answering No returns true, so a
                // declined delete counts as handled rather than as a failure.
                string strMessage = CuiResourceUtil.GetString("ID_CUI4008");
                string strCaption = string.Empty;


                if(null != ZwRibbonControls.CuiRibbon.wrapperObj)
                {
                    strCaption = ZwRibbonControls.CuiRibbon.wrapperObj.getOemProductName();
                }

                // An empty or unavailable product name falls back to a fixed caption, so the box
                // always has a title.
                if (string.IsNullOrEmpty(strCaption))
                    strCaption = "ZALDELIX";

                if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show(strMessage, strCaption,
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question))
                    return true;

                if (parameter == null)
                    return false;

                if (!(parameter is ListBoxItem))
                    return false;

                ListBoxItem lbItem = parameter as ListBoxItem;
                if (null == lbItem)
                    return false;

                ICuiAccelerator accelerator = lbItem.Content as ICuiAccelerator;
                if (null == accelerator)
                    return false;

                ICuiAcceleratorCollection accelParent = accelerator.ParentObject;
                if (null == accelParent)
                    return false;

                // Both the accelerator and its collection must be CuiObjects to be removed through
                // removeCuiObject; otherwise the method returns false.
                if ((accelParent is CuiObject) &&
                    (accelerator is CuiObject))
                {
                    CuiObject buffParent = accelParent as CuiObject;
                    CuiObject buffItem = accelerator as CuiObject;
                    if ((null == buffParent) || (null == buffItem))
                        return false;

                    // Only after a successful removal are the list entry, the parent's tree node
                    // and the listeners updated, in that order.
                    if (buffParent.removeCuiObject(buffItem))
                    {
                        // 将左侧列表mListBox里的值删除
                        if (null != mListBox)
                        {
                            mListBox.Items.Remove(lbItem);
                        }

                        // 更新左侧树视图
                        ZwTreeViewItem tree = buffParent.CuiObjectEntityNode as ZwTreeViewItem;
                        if (null != tree)
                        {
                            tree.UpdateNode();
                        }

                        // Two messages are sent for the same parent: one reports the deletion, and
                        // the other asks the right-hand image and button area to update.
                        ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, ZwRibbonBase.MsgType.RibbonTree_ACCELERATOR_DELETE, buffParent, null);
                        ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, ZwRibbonBase.MsgType.RibbonTree_ACCELERATOR_RIGHT_IMAGEANDBUTTON_UPDATE, buffParent, null);

                        return true;
                    }
                }

                return false;
            }
    }

    /// <summary>
    /// 定义菜单命令
    /// CUI_CMD_WORKSPACE_DEFINE
    /// </summary>
    public class CuiObjectWorkspaceDefineMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectWorkspaceDefineMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_WORKSPACE_DEFINE)
        {
        }

 			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}

			/// <summary>
			/// 执行菜单命令
			/// </summary>
			public override bool Execute(object parameter)
			{
                if (parameter == null)
                    return false;

                if (!(parameter is ZwTreeViewItem))
                    return false;

                ZwTreeViewItem lbItem = parameter as ZwTreeViewItem;
                if (null == lbItem)
                    return false;

                if (lbItem.Tag == null)
                    return false;

                CuiObject buffSelf = lbItem.Tag as CuiObject;
                if (null == buffSelf)
                    return false;

                // Defining the workspace is left to whoever handles this message; the command
                // returns false whatever the handler does.
                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, ZwRibbonBase.MsgType.RibbonTree_WorkSpace_DEFINE, buffSelf, null);

                return false;
            }
    }

    /// <summary>
    /// 退出定义菜单命令
    /// CUI_CMD_QUIT_WORKSPACE_DEFINE
    /// </summary>
    public class CuiObjectQuitWSDefineMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectQuitWSDefineMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_QUIT_WORKSPACE_DEFINE)
        {
        }

        /// <summary>
		/// 命令是否可用
		/// </summary>
		/// <returns>是否可用</returns>
		public override bool CanExecute(object parameter)
		{
            return true;
		}

        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ZwTreeViewItem))
                return false;

            ZwTreeViewItem lbItem = parameter as ZwTreeViewItem;
            if (null == lbItem)
                return false;

            if (lbItem.Tag == null)
                return false;

            CuiObject buffSelf = lbItem.Tag as CuiObject;
            if (null == buffSelf)
                return false;

            // Like define, quitting is handled by the message's receiver, and false is returned
            // regardless.
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, ZwRibbonBase.MsgType.RibbonTree_WorkSpace_DEFINE_QUIT, buffSelf, null);

            return false;
        }
    }

    /// <summary>
    /// 功能区选项卡选择器菜单命令
    /// CUI_CMD_RIBBONTAB_SELECTORS
    /// </summary>
    public class CuiObjectRibbonTabSelectorsMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectRibbonTabSelectorsMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_RIBBONTAB_SELECTORS)
        {
        }

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            // This command performs no action and reports success.
            return true;
        }
    }

    /// <summary>
    /// 部分CUI加载菜单命令
    /// CUI_CMD_LOAD_PARTIAL_CUIX
    /// </summary>
    public class LoadPartialCUIXMenuCmd : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public LoadPartialCUIXMenuCmd()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_LOAD_PARTIAL_CUIX)
        {
        }

			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}

			/// <summary>
			/// 执行菜单命令
			/// </summary>
			public override bool Execute(object parameter)
			{
                if (parameter == null)
                    return false;

                if (!(parameter is ZwTreeViewItem))
                    return false;

                ZwTreeViewItem lbItem = parameter as ZwTreeViewItem;
                if (null == lbItem)
                    return false;


                // Loading, including any file choice, is done by the clicked tree item.
                return lbItem.LoadPartCustomCUIFile();
            }
    }

    /// <summary>
    /// 部分CUI卸载菜单命令
    /// CUI_CMD_UNLOAD_PARTIAL_CUIX
    /// </summary>
    public class UnLoadPartialCUIXMenuCmd : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UnLoadPartialCUIXMenuCmd(ZcUd.CuiObject dbObj)
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_UNLOAD_PARTIAL_CUIX)
        {
            if (null != dbObj)
            {
                ZcUd.Database db = dbObj.Database;

                if ((null != db) && (null != db.MenuGroup))
                {
                    // The header names the menu group's CUIX file. Unlike restore and reset, this
                    // entry is never disabled by a file check.
                    this.Header = string.Format(CuiResourceUtil.GetString("ID_CUI3535"), db.MenuGroup.MenuGroupName + ".CUIX");
                }

            }
        }

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ZwTreeViewItem))
                return false;

            ZwTreeViewItem lbItem = parameter as ZwTreeViewItem;
            if (null == lbItem)
                return false;


            // Unloading is delegated to the tree item, whose result is returned.
            return lbItem.UnLoadPartialCUIXFile();
        }
    }

    /// <summary>
    /// 另存为PARTIAL_CUIX菜单命令
    /// CUI_CMD_SAVEAS_PARTIAL_CUIX
    /// </summary>
    public class SaveAsPartialCUIXMenuCmd : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SaveAsPartialCUIXMenuCmd()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_SAVEAS_PARTIAL_CUIX)
        {
        }

			/// <summary>
			/// 命令是否可用
			/// </summary>
			/// <returns>是否可用</returns>
			public override bool CanExecute(object parameter)
			{
                return true;
			}
			/// <summary>
			/// 执行菜单命令
			/// </summary>
			public override bool Execute(object parameter)
			{
                if (parameter == null)
                    return false;

                if (!(parameter is ZwTreeViewItem))
                    return false;

                ZwTreeViewItem lbItem = parameter as ZwTreeViewItem;
                if (null == lbItem)
                    return false;

                if (lbItem.Tag == null)
                    return false;

                ZcUd.CuiObject buffSelf = lbItem.Tag as ZcUd.CuiObject;
                // Saving needs the object's database and menu group; a blank group name also stops
                // it before the dialog opens.
                if ((null == buffSelf) ||
                    (null == buffSelf.Database) ||
                    (null == buffSelf.Database.MenuGroup))
                    return false;

                string strName = buffSelf.Database.MenuGroup.MenuGroupName;
                if (string.IsNullOrEmpty(strName))
                    return false;


                string strFileName = null;
                System.Windows.Forms.SaveFileDialog dlgSave = new System.Windows.Forms.SaveFileDialog();
                // The filter label comes from a resource string, and only .cuix files are offered.
                dlgSave.Filter = CuiResourceUtil.GetString("ID_CUI4006") + "(*.cuix)|*.cuix";

                // A cancelled dialog or an empty file name returns false. Success means the
                // database write returned FilerNoError.
                if (System.Windows.Forms.DialogResult.OK == dlgSave.ShowDialog())
                {
                    strFileName = dlgSave.FileName;
                    if (!string.IsNullOrEmpty(strFileName))
                    {
                        return (ZcUd.FilerStatus.FilerNoError == buffSelf.Database.write(strFileName));
                    }
                }
                return false;
            }
    }

    /// <summary>
    /// 工作空间中删除命令
    /// CUI_CMD_WORKSPACE_DELETE
    /// </summary>
    public class CuiObjectDeleteFromWorkspaceMenuCommand : CuiDlgMenuCmdBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiObjectDeleteFromWorkspaceMenuCommand()
            : base(ZwRibbonBase.EnumContextMenu.CUI_CMD_WORKSPACE_DELETE)
        {}

        /// <summary>
        /// 命令是否可用
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// 执行菜单命令
        /// </summary>
        public override bool Execute(object parameter)
        {
            if (parameter == null)
                return false;

            if (!(parameter is ZwTreeViewItem ))
                return false;

            ZwTreeViewItem lbItem = parameter as  ZwTreeViewItem;
            if (null == lbItem)
                return false;

            if (lbItem.Tag == null)
                return false;

            CuiObject buffSelf = lbItem.Tag as CuiObject;
            if (null == buffSelf)
                return false;
         
            if (lbItem.Parent == null)
                return false;

            ZwTreeViewItem lbParent = lbItem.Parent as ZwTreeViewItem;
            if( (null == lbParent) || ( null == lbParent.Tag))
                return false;

            CuiObject parentSelf = lbParent.Tag as CuiObject;
            if (null == parentSelf)
                return false;

            // The next item to select is captured before removal, while the item and its Tag are
            // still in the tree.
            ZwTreeViewItem nextSelectedItem = lbItem.GetNextSelectedItem();
            CuiObject nextSelectedObject = null;
            if ((null != nextSelectedItem) && (nextSelectedItem.Tag != null))
            {
                nextSelectedObject = nextSelectedItem.Tag as CuiObject;
            }

            // The object is removed from its parent object, not from the tree directly; the tree
            // reflects the change only after UpdateNode.
            if (parentSelf.removeCuiObject(buffSelf) )
            {
                lbParent.UpdateNode();

                // Focus goes to the node for the captured next object if it can still be found.
                // Otherwise it falls back to the parent node.
                ZwTreeViewItem selectItem = lbParent.NeedFocusedNode(nextSelectedObject, true, false);
                if (null != selectItem)
                {
                    selectItem.Focus();
                }
                else
                {
                    lbParent.Focus();
                }

                return  true;
            }

            return false;

            
        }
    }
}
