/*
 * Hosts the customization editor: InitData reads a fresh copy of each file the Manager holds into
 * mEditDatabaseSet, and binds the tree, command list and button-image panels to that set.
 * Selecting a tree node sends the object to the previews, the accelerator list and, through the
 * shared message center, to the property and information panels. While a workspace is being
 * defined, selecting a toolbar, menu or ribbon tab also toggles it in that workspace. OK and Apply
 * write the modified copies through Save, OK and Cancel raise CuiWindowEndEvent, and updateUI asks
 * the Manager to reload the files.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZcUd;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CuiMainWnd.xaml 的交互逻辑
    /// 
    /// 定制窗口：左侧定制树及命令列表，右侧预览、按钮图像、特性及说明，底部确定、取消、应用。
    /// 编辑的是Manager中各CUIX文件的副本(EditDatabaseSet)，确定或应用时写入文件。
    /// </summary>
    public partial class CuiMainWnd : UserControl, IZwWpfMsg
    {
        /// <summary>
        /// The boolean given to ZwWpfEventArgs is true after a successful OK and false after
        /// Cancel; Apply never raises the event.
        /// </summary>
        public delegate void CuiWindowEndHandle(object sender, ZwWpfEventArgs e);
        public event CuiWindowEndHandle CuiWindowEndEvent;

        private CWpfMessageCenter m_MsgCenter = ZwWpfHelp.m_MsgCenter;
        private DatabaseSet mEditDatabaseSet = new DatabaseSet();
        private Manager mManager;
        /// <summary>
        /// Set by DATABASE_MODIFY and by Save and never cleared, so Modified stays true after the
        /// edits are written.
        /// </summary>
        private bool mbModified = false;
        /// <summary>
        /// Written only through the Saved setter; once true, Saved reports true whatever the
        /// copies' own flags say.
        /// </summary>
        private bool mbClosed = false;

        /// <summary>
        /// 正在定义的工作空间
        /// </summary>
        private Workspace mDefineWorkspace;

        /// <summary>
        /// The constructor subscribes six message types, each handled in OnMessage; UnInit
        /// unsubscribes the same six, so the two lists must change together.
        /// </summary>
        public CuiMainWnd()
        {
            InitializeComponent();
            BtnOK.Content = CuiResourceUtil.GetString("ID_CUI3820");
            BtnCancel.Content = CuiResourceUtil.GetString("ID_CUI3173");
            BtnApply.Content = CuiResourceUtil.GetString("ID_CUI3821");
            acceleratorList.ContextMenu = ListMenu.Create(acceleratorList, command => new ZwAcceleratorContextMenuCommand(command),
                new AcceleratorDeleteMenuCommand(acceleratorList));
            menuTree.treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(treeView_SelectedItemChanged);
            m_MsgCenter.SubscribeMsg(this, (MsgType)eRibbonMsg.DATABASE_MODIFY);
            m_MsgCenter.SubscribeMsg(this, (MsgType)eRibbonMsg.CUISTRUCT_CHANGE);
            m_MsgCenter.SubscribeMsg(this, MsgType.RibbonTree_WorkSpace_DEFINE);
            m_MsgCenter.SubscribeMsg(this, MsgType.RibbonTree_WorkSpace_DEFINE_QUIT);
            m_MsgCenter.SubscribeMsg(this, (MsgType)eRibbonMsg.ACCELERATOR_CHANGE);
            m_MsgCenter.SubscribeMsg(this, MsgType.RibbonTree_ACCELERATOR_RIGHT_IMAGEANDBUTTON_UPDATE);
        }

        public IntPtr MainFrameHwnd { get; set; }

        /// <summary>
        /// 编辑的文件：eCuixType
        /// </summary>
        public int CommandType { get; set; }

        public DatabaseSet EditDatabaseSet
        {
            get { return mEditDatabaseSet; }
        }

        /// <summary>
        /// 本次编辑是否有过修改（保存后仍为true）
        /// </summary>
        public bool Modified
        {
            // True if the flag was set by a message or an earlier Save, or if any working copy
            // still reports changes; with no copies loaded, only the flag counts.
            get { return mbModified || mEditDatabaseSet.NamedDicts.Values.Any(db => db.Modified); }
        }

        /// <summary>
        /// 修改是否都已写入（窗口结束后为true）
        /// </summary>
        public bool Saved
        {
            // True after the window has been marked closed, or when no working copy reports
            // changes, which includes an empty set.
            get { return mbClosed || !mEditDatabaseSet.NamedDicts.Values.Any(db => db.Modified); }
            set { mbClosed = value; }
        }

        /// <summary>
        /// 读入Manager中各CUIX文件的副本（按CommandType选择全部、主文件或部分文件）
        /// </summary>
        public void InitData(Manager mManager)
        {
            // Kept for updateUI, which reloads through this Manager; until InitData runs, updateUI
            // does nothing.
            this.mManager = mManager;
            mEditDatabaseSet.clear();
            eCuixType eType = (eCuixType)CommandType;
            foreach (Database hostDb in mManager.CuixDatabases)
            {
                // kMainCui keeps only non-partial files and kPartialCui only partial ones; any
                // other value keeps all. Example: with one main and two partial files, kPartialCui
                // copies the two partials.
                if ((eType == eCuixType.kMainCui && hostDb.IsPartial) || (eType == eCuixType.kPartialCui && !hostDb.IsPartial))
                    continue;

                // Each copy is a new Database read from the file's path, so edits change these
                // objects and not the ones the Manager holds.
                Database db = new Database(mEditDatabaseSet);
                if (db.read(hostDb.CuixFilePathName) != FilerStatus.ErOk)
                    continue;
                // The partial flag is copied from the Manager's object, where LoadCuix set it on
                // the files named by the main file.
                db.IsPartial = hostDb.IsPartial;
                mEditDatabaseSet.addDatabase(db.CuixFilePathName, db);
            }
            menuTree.Init(mEditDatabaseSet);
            commandList.Init(mEditDatabaseSet);
            buttonImage.Init(this);
        }

        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ZwTreeViewItem item = e.NewValue as ZwTreeViewItem;
            CuiObject obj = item == null ? null : item.Tag as CuiObject;
            // Clearing the selection or choosing a node without a CuiObject tag leaves every panel
            // as it was.
            if (obj == null)
                return;

            // In workspace definition only toolbars, pop menus and ribbon tab sources are toggled,
            // and the panels below still update for them.
            if (mDefineWorkspace != null && (obj is Toolbar || obj is PopMenu || obj is RibbonTabSource))
                ToggleInWorkspace(obj);

            // Each preview is shown only when the object implements its interface and is collapsed
            // otherwise, so a plain node hides both.
            groupPreview.Visibility = obj is ICuiPanelPreview ? Visibility.Visible : Visibility.Collapsed;
            if (obj is ICuiPanelPreview)
                groupPreview.SetData(obj);
            toolbarPreview.Visibility = obj is ICuiToolBarPreview ? Visibility.Visible : Visibility.Collapsed;
            if (obj is ICuiToolBarPreview)
                toolbarPreview.setData(obj);
            acceleratorList.Visibility = obj is AcceleratorRoot ? Visibility.Visible : Visibility.Collapsed;
            if (obj is AcceleratorRoot)
            {
                // The list is rebuilt from the root's children on every selection; each row holds
                // the accelerator object itself so ACCELERATOR_CHANGE can find it by reference.
                acceleratorList.Items.Clear();
                foreach (CuiObject accelerator in (AcceleratorRoot)obj)
                {
                    ListBoxItem lbItem = new ListBoxItem();
                    lbItem.Content = accelerator;
                    acceleratorList.Items.Add(lbItem);
                }
            }

            ShowInPanels(obj);
            // COMMAND_SELECT goes out only for command objects, while the toolbar preview update
            // is sent for every selected object.
            if (obj is ICuiCommand)
                m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.COMMAND_SELECT, obj, null);
            m_MsgCenter.SendMessage(this, null, MsgType.CUI_MSG_TOOLBAR_PREVIEW_UPDATE, obj, null);
        }

        /// <summary>
        /// 右侧特性及说明显示obj
        /// </summary>
        private void ShowInPanels(object obj)
        {
            m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.OBJECT_SELECTCHANGE, obj, null);
            m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.INFORMATION_SET, obj, null);
        }

        /// <summary>
        /// 定义工作空间时，将选中的工具栏、菜单或选项卡加入工作空间，已在其中则移出
        /// </summary>
        private void ToggleInWorkspace(CuiObject obj)
        {
            // Membership is a WSReference whose RefUID equals the object's UID, so a removal
            // targets that reference, not the toolbar, menu or tab.
            CuiObject entry = mDefineWorkspace.OfType<WSReference>().FirstOrDefault(item => item.RefUID == obj.UID);
            bool bDone = (entry != null) ? mDefineWorkspace.removeCuiObject(entry)
                : mDefineWorkspace.insertCuiObject(null, obj, false, false, CuiMenuCmdOp.Add);
            ZwTreeViewItem node = mDefineWorkspace.CuiObjectEntityNode as ZwTreeViewItem;
            if (bDone && node != null)
                node.UpdateNode();
        }

        private void acceleratorList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBoxItem lbItem = acceleratorList.SelectedItem as ListBoxItem;
            // A row selection sends only OBJECT_SELECTCHANGE, not INFORMATION_SET; clearing the
            // selection sends nothing.
            if (lbItem != null)
                m_MsgCenter.SendMessage(this, null, (MsgType)eRibbonMsg.OBJECT_SELECTCHANGE, lbItem.Content, null);
        }

        /// <summary>
        /// 写入修改过的文件；未完成时显示结果
        /// </summary>
        private bool Save()
        {
            // Modified is captured before writing, so the session still counts as modified after
            // saveToCuix has written the copies.
            mbModified = Modified;
            eCuixSave eResult = mEditDatabaseSet.saveToCuix();
            // Any result other than kComplete shows the enum name in a warning box and returns
            // false, which keeps OK from ending the window.
            if (eResult == eCuixSave.kComplete)
                return true;

            MessageBox.Show(eResult.ToString(), CuiResourceUtil.GetString("ID_CUI3552"), MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }

        private void RaiseWindowEnd(bool bLoad)
        {
            if (CuiWindowEndEvent != null)
                CuiWindowEndEvent(this, new ZwWpfEventArgs(bLoad));
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (Save())
                RaiseWindowEnd(true);
        }

        private void BtnApply_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            RaiseWindowEnd(false);
        }

        /// <summary>
        /// 重新加载已写入的文件
        /// </summary>
        public void updateUI()
        {
            // Reloads from the paths the Manager already holds, not from the working copies.
            if (mManager != null)
                mManager.Reload();
        }

        public void updateStyle()
        {
            CuiResourceUtil.UpdateUIStyle();
            menuTree.updateStyle();
            groupPreview.updateStyle();
            toolbarPreview.updateStyle();
            buttonImage.updateStyle();
            propertyPanel.updateStyle();
            infoPanel.updateStyle();
        }

        public void UnInit()
        {
            m_MsgCenter.UnSubscribeMsg(this, (MsgType)eRibbonMsg.DATABASE_MODIFY);
            m_MsgCenter.UnSubscribeMsg(this, (MsgType)eRibbonMsg.CUISTRUCT_CHANGE);
            m_MsgCenter.UnSubscribeMsg(this, MsgType.RibbonTree_WorkSpace_DEFINE);
            m_MsgCenter.UnSubscribeMsg(this, MsgType.RibbonTree_WorkSpace_DEFINE_QUIT);
            m_MsgCenter.UnSubscribeMsg(this, (MsgType)eRibbonMsg.ACCELERATOR_CHANGE);
            m_MsgCenter.UnSubscribeMsg(this, MsgType.RibbonTree_ACCELERATOR_RIGHT_IMAGEANDBUTTON_UPDATE);
            menuTree.UnInit();
            groupPreview.UnInit();
            toolbarPreview.unInit();
            buttonImage.UnInit();
            propertyPanel.UnInit();
            infoPanel.UnInit();
        }

        /// <summary>
        /// 释放从CUIX图像目录读入的图像
        /// </summary>
        public void closeImageFile()
        {
            foreach (Database db in mEditDatabaseSet.NamedDicts.Values)
                db.closeImageFiles();
        }

        #region IZwWpfMsg
        public void SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void OnMessage(MsgType nId, object wParam, object lParam)
        {
            switch (nId)
            {
                // Any reported edit marks the session modified, even if no copy's own flag
                // changes.
                case (MsgType)eRibbonMsg.DATABASE_MODIFY:
                    mbModified = true;
                    break;
                case (MsgType)eRibbonMsg.CUISTRUCT_CHANGE:
                    {
                        // A structure change refreshes the selected tree node and rebuilds the
                        // command list from the set.
                        ZwTreeViewItem selected = menuTree.treeView.SelectedItem as ZwTreeViewItem;
                        if (selected != null)
                            selected.UpdateNode();
                        commandList.Init(mEditDatabaseSet);
                    }
                    break;
                case MsgType.RibbonTree_WorkSpace_DEFINE:
                    // A wParam that is not a Workspace ends definition mode, just as DEFINE_QUIT
                    // does.
                    mDefineWorkspace = wParam as Workspace;
                    break;
                case MsgType.RibbonTree_WorkSpace_DEFINE_QUIT:
                    mDefineWorkspace = null;
                    break;
                case (MsgType)eRibbonMsg.ACCELERATOR_CHANGE:
                    // 重新显示改过按键的快捷键行
                    foreach (ListBoxItem lbItem in acceleratorList.Items)
                    {
                        // Rows are matched by reference; setting Content to null and back makes
                        // the ListBox redraw the changed accelerator.
                        if (lbItem.Content == wParam)
                        {
                            lbItem.Content = null;
                            lbItem.Content = wParam;
                        }
                    }
                    break;
                case MsgType.RibbonTree_ACCELERATOR_RIGHT_IMAGEANDBUTTON_UPDATE:
                    // wParam goes to both right-hand panels, as a tree selection would send it.
                    ShowInPanels(wParam);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
