/*
 * A WPF tree for CUI items that runs off the shared message center: it subscribes to four message
 * types in its constructor and drops them in UnInit. Items announced by UITREE_ADD are collected
 * into m_Items. UITREE_SEARCH scans those items by header text, starting from the cached selection
 * and wrapping around to the start. CUIMGR_POSTPREVIEWCUI expands, selects and scrolls to a CUI
 * object's tree node, opening panel branches until that node exists. Right clicks are hit-tested
 * by hand against each visible item's top 16 pixels, and dragging over 20-pixel strips at the top
 * or bottom scrolls the inner ScrollViewer one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EvnoTec.Controls.ZwRibbon;
using ZwRibbonBase;
using EvnoTec.ZwCAD.ApplicationServices;

namespace SollaTro
{
    /// <summary>
    /// UCTreeView.xaml 的交互逻辑
    /// </summary>
    public partial class UCTreeView : UCTreeViewBase, IZwWpfMsg
    {
        /// <summary>
        /// Search candidates, kept in the order UITREE_ADD delivered them. That order decides which
        /// match comes next. Duplicates are kept, and items that have left the tree are pruned only
        /// at the start of each search.
        /// </summary>
        private List<ZwTreeViewItem> m_Items = new List<ZwTreeViewItem>();
        /// <summary>
        /// The last item reported by SelectedItemChanged, or null when the selection isn't a
        /// ZwTreeViewItem. UITREE_SEARCH starts scanning from it.
        /// </summary>
        private ZwTreeViewItem m_selected;

        public UCTreeView()
        {
            InitializeComponent();
            MouseLeftButtonDown += UCTreeView_MouseLeftButtonDown;

            AllowDrop = true;
            // WPF raises drag events on an element only when AllowDrop is true. Without the line
            // above, this auto-scroll handler would never run.
            this.PreviewDragOver += new DragEventHandler(UCTreeView_PreviewDragOver);
            // Each of these four subscriptions is undone one-for-one in UnInit. UnInit has to be
            // called for this tree to stop receiving them.
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.UITREE_ADD);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.UITREE_SEARCH);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.CUIMGR_POSTATIVECUI);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.CUIMGR_POSTPREVIEWCUI);
            PreviewMouseRightButtonDown += new MouseButtonEventHandler(UCTreeView_PreviewMouseRightButtonDown);          
            SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(UCTreeView_SelectedItemChanged);
        }

        private void UCTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            m_selected = SelectedItem as ZwTreeViewItem;
        }

        /// <summary>
        /// Sets a fixed dark slate background and white text. No theme value is read, so both
        /// colours are constant.
        /// </summary>
        public void updateStyle()
        {
            //获取当前的主题颜色
            Color color = Color.FromRgb(0x42, 0x4B, 0x56);
            Color FontColor = Color.FromRgb(255, 255, 255);
            Brush backGround = new SolidColorBrush(color);
            Brush fontColor = new SolidColorBrush(FontColor);
            this.Background = backGround;
            this.Foreground = fontColor;
        }

        /// <summary>
        /// Finds the item under the cursor for a right click by comparing screen Y values. A
        /// visible top-level item is hit when the point lies strictly inside the first 16 pixels
        /// below its top edge; otherwise its subtree is searched through RightMousePointToItem. The
        /// first hit is selected and focused, and its context menu is opened. Hidden items and all
        /// their children are skipped.
        /// </summary>
        private void UCTreeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point pPoint = e.GetPosition(this);
            // The point is converted to screen space because each item's band is measured with
            // item.PointToScreen. That way the items' nesting offsets cancel out.
            pPoint = this.PointToScreen(pPoint);
            foreach (ZwTreeViewItem item in Items)
            {
                if (item.IsVisible)
                {
                    Point pStart = item.PointToScreen(new Point(0, 0));
                    // Only a 16-pixel band is tested, not the item's full height. An expanded
                    // parent, whose element also spans its children, is therefore hit only near
                    // its own top. With its top at screen Y 300, Y values 301 to 315 hit, while
                    // 300 and 316 do not.
                    Point pEnd = item.PointToScreen(new Point(0, 0 + 16));
                    ZwTreeViewItem pTarget = null;
                    if (pPoint.Y > pStart.Y && pPoint.Y < pEnd.Y)
                    {
                        item.IsSelected = true;
                        item.Focus();
                        if (item.ContextMenu != null)
                            item.ContextMenu.IsOpen = true;
                        break;
                    }
                    else if (item.Items.Count > 0)
                    {
                        pTarget = RightMousePointToItem(pPoint, item);
                    }
                    if (pTarget != null)
                    {
                        pTarget.IsSelected = true;
                        pTarget.Focus();
                        if (pTarget.ContextMenu != null)
                            pTarget.ContextMenu.IsOpen = true;
                        break;
                    }
                }
            }
            // The event is marked handled whether or not an item was hit, so the right button
            // press is consumed even over empty space.
            e.Handled = true;
        }

        /// <summary>
        /// A depth-first search of pParent's visible descendants for the first one whose top
        /// 16-pixel band contains pt.Y, in screen coordinates. Each child is tested before its own
        /// children. It returns null when nothing matches or when pParent is null.
        /// </summary>
        private ZwTreeViewItem RightMousePointToItem(Point pt, ZwTreeViewItem pParent)
        {
            ZwTreeViewItem pTarget = null;
            if (pParent == null)
                return pTarget;
            foreach (ZwTreeViewItem item in pParent.Items)
            {
                if (item.IsVisible)
                {
                    Point pStart = item.PointToScreen(new Point(0, 0));
                    Point pEnd = item.PointToScreen(new Point(0, 0 + 16));
                    if (pt.Y > pStart.Y && pt.Y < pEnd.Y)
                    {
                        return item;
                    }
                    else if (item.Items.Count > 0)
                    {
                        pTarget = RightMousePointToItem(pt, item);
                    }
                    if (pTarget != null)
                    {
                        return pTarget;
                    }
                }
            }
            return pTarget;  
        }

        /// <summary>
        /// These three properties are registered with TreeViewItem as owner and a default of false.
        /// Register runs once, in the static initialiser; registering the same name for the same
        /// owner again would throw.
        /// </summary>
        private static DependencyProperty IsRenameProperty = System.Windows.DependencyProperty.Register("IsRename", typeof(bool), typeof(System.Windows.Controls.TreeViewItem), new System.Windows.FrameworkPropertyMetadata(false));

        private static DependencyProperty IsMouseOnTopProperty = System.Windows.DependencyProperty.Register("IsMouseOnTop", typeof(bool), typeof(System.Windows.Controls.TreeViewItem), new System.Windows.FrameworkPropertyMetadata(false));
        private static DependencyProperty IsMouseOnBottomProperty = System.Windows.DependencyProperty.Register("IsMouseOnBottom", typeof(bool), typeof(System.Windows.Controls.TreeViewItem), new System.Windows.FrameworkPropertyMetadata(false));

        /// <summary>
        /// The counterpart of the constructor's subscriptions. It also empties the search list, so
        /// a later UITREE_SEARCH returns at once until items are added again.
        /// </summary>
        public void UnInit() 
        {
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.UnSubscribeMsg(this, MsgType.UITREE_ADD);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.UnSubscribeMsg(this, MsgType.UITREE_SEARCH);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.UnSubscribeMsg(this, MsgType.CUIMGR_POSTATIVECUI);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.UnSubscribeMsg(this, MsgType.CUIMGR_POSTPREVIEWCUI);
            m_Items.Clear();
        }

        private void UCTreeView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Auto-scrolls during a drag: a point in the top 20-pixel strip scrolls up one line, and a
        /// point in the bottom strip scrolls down one line. Effects is reset to None first, so this
        /// preview handler never offers a drop effect itself; handlers later in the route may set
        /// another.
        /// </summary>
        private void UCTreeView_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            // m_view stays null until sViewer_Loaded has run, and no scrolling happens before
            // then.
            if (m_view != null)
            {
                Point p = e.GetPosition(this);
                if (m_TopRect.Contains(p))
                {
                    m_view.LineUp();
                }
                if (m_BottomRect.Contains(p))
                {
                    m_view.LineDown();
                }
            }
        }

        /// <summary>
        /// Takes keyboard focus only when the click landed on the tree itself, such as empty space.
        /// A click that came from an item does not move focus here.
        /// </summary>
        private void UCTreeView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source.Equals(this))
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Edge strips in this control's own coordinates, recomputed on every size change.
        /// </summary>
        private Rect m_TopRect;
        private Rect m_BottomRect;
        private ScrollViewer m_view;

        private void sViewer_Loaded(object sender, RoutedEventArgs e)
        {
            m_view = sender as ScrollViewer;
        }

        /// <summary>
        /// For a control 300 pixels tall, the top strip covers Y 0 to 20 and the bottom strip Y 280
        /// to 300. Below 40 pixels the strips overlap, and one point can trigger both LineUp and
        /// LineDown.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            m_TopRect.Width = this.ActualWidth;
            m_TopRect.Height = 20;
            m_TopRect.X = 0;
            m_TopRect.Y = 0;

            m_BottomRect.Width = this.ActualWidth;
            m_BottomRect.Height = 20;
            m_BottomRect.X = 0;
            m_BottomRect.Y = this.ActualHeight - 20;
        }

        /// <summary>
        /// Opens every ancestor from the root down by recursing on the logical parent before
        /// setting IsExpanded on the item itself, so the item ends up visible. Recursion stops at
        /// the first parent that isn't a ZwTreeViewItem. CUIMGR_POSTDRAG is sent once per level:
        /// for example, three times for an item two levels below a top-level item.
        /// </summary>
        private void Expand(ZwTreeViewItem item)
        {
            if (item == null)
                return;

            ZwTreeViewItem it = item.Parent as ZwTreeViewItem;
            if (it != null)
            {
                Expand(it);
            }

            item.IsExpanded = true;
            //重新绘制
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.CUIMGR_POSTDRAG,null,null);
        }

        /// <summary>
        /// Searches panelItem's subtree for dbObj's node by expanding children depth-first,
        /// checking after each step whether dbObj.CuiObjectEntityNode has been set. A child whose
        /// branch didn't produce the node is collapsed again after its recursion, so only the path
        /// to the node stays open. Once the node exists, every level of the loop stops.
        /// </summary>
        private void ExpandPanelChildren(ZwTreeViewItem panelItem, ZcUd.CuiObject dbObj)
        {
            //1 判断参数是否正确
            if (null == panelItem) return;
            if (null == dbObj) return;
            if (null == panelItem.Items) return;

            //2 遍历节点
            foreach (ZwTreeViewItem item in panelItem.Items)
            {
                if (null != dbObj.CuiObjectEntityNode)
                {
                    break;
                }
                if (null != item)
                {
                    item.IsExpanded = true;
                    if (null != dbObj.CuiObjectEntityNode)
                    {
                        break;
                    }
                    else
                    {
                        this.ExpandPanelChildren(item, dbObj);
                        // The child stays expanded only when the node appeared during its own
                        // recursion.
                        item.IsExpanded = null != dbObj.CuiObjectEntityNode;
                    }
                }
            }
        }

        /// <summary>
        /// 节点是否仍在本树中（离开树的节点不再被查找）
        /// </summary>
        private bool IsInTree(ZwTreeViewItem item)
        {
            // Walks the logical Parent chain for as long as it consists of ZwTreeViewItem. The
            // item counts as in this tree only if the first ancestor of any other kind is this
            // control. An item whose chain ends in null, or under a different tree, gives false.
            DependencyObject node = item;
            while (node is ZwTreeViewItem)
                node = (node as ZwTreeViewItem).Parent;
            return node == this;
        }

        #region IZwWpfMsg
        /// <summary>
        /// This class lists IZwWpfMsg again, so interface calls map to these explicit members
        /// rather than to the base's public virtual ones. Send and Post through the interface
        /// therefore do nothing, while calls made on a UCTreeView or UCTreeViewBase reference still
        /// reach the message center.
        /// </summary>
        void IZwWpfMsg.SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {

        }

        void IZwWpfMsg.PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
        {

        }

        void IZwWpfMsg.OnMessage(MsgType nId, object wParam, object lParam)
        {
            switch (nId)
            {
                case MsgType.UITREE_ADD:
                    // Anything that isn't a ZwTreeViewItem is ignored. The same item can be added
                    // more than once.
                    if (wParam != null)
                    {
                        if (wParam is ZwTreeViewItem)
                        {
                            m_Items.Add(wParam as ZwTreeViewItem);
                        }
                    }
                    break;
                case MsgType.CUIMGR_POSTPREVIEWCUI:
                    {
                        // The message is handled only when this tree sits inside a UCMenuTree in
                        // the visual tree; otherwise it is ignored.
                        var menuTree = ZwRibbonBase.ZwWpfHelp.FindVisualParent<UCMenuTree>(this);
                        if (menuTree == null)
                            return;
                        if (wParam == null || !(wParam is ZcUd.CuiObject))
                            return;
                        {
                            ZcUd.CuiObject dbCuiObject = wParam as ZcUd.CuiObject;
                            if (null != dbCuiObject)
                            {
                                // When the object has no tree node yet, the Tag of the currently
                                // selected item decides which branch to open so that the node may
                                // appear. A Toolbar is simply expanded. A panel-preview object has
                                // its panel source's tree item refreshed and then searched with
                                // ExpandPanelChildren.
                                if (null == dbCuiObject.CuiObjectEntityNode)
                                {
                                    //获取右侧树选中的控件
                                    ZwTreeViewItem focusedUiTreeItem = this.SelectedItem as ZwTreeViewItem;
                                    if (null != focusedUiTreeItem && null != focusedUiTreeItem.Tag)
                                    {
                                        ZcUd.CuiObject dbObj = focusedUiTreeItem.Tag as ZcUd.CuiObject;
                                        if (null != dbObj)
                                        {
                                            if (dbObj is ZcUd.Toolbar)
                                            {
                                                focusedUiTreeItem.IsExpanded = true;
                                            }
                                            else if (dbObj is ZcUd.ICuiPanelPreview)
                                            {
                                                ZwTreeViewItem treeViewItemByDbObj = focusedUiTreeItem;
                                                // For a panel source child, the search root moves to
                                                // the tree item of its RibbonPanelSource when that
                                                // source has one. Otherwise the selected item stays
                                                // the root.
                                                if (dbObj is ZcUd.ICuiRibbonPanelSourceChildren)
                                                {
                                                    ZcUd.ICuiRibbonPanelSourceChildren panelSrcChild = dbObj as ZcUd.ICuiRibbonPanelSourceChildren;
                                                    if (null != panelSrcChild)
                                                    {
                                                        ZcUd.RibbonPanelSource panelSourceChild = panelSrcChild.RibbonPanelSource;
                                                        if (null != panelSourceChild.CuiObjectEntityNode)
                                                        {
                                                            treeViewItemByDbObj = panelSourceChild.CuiObjectEntityNode as ZwTreeViewItem;
                                                        }
                                                    }
                                                }
                                                else if (dbObj is ZcUd.RibbonPanelSourceReference)
                                                {
                                                    //获取数据库
                                                    var db = dbCuiObject.Database;
                                                    // For a panel reference, the node of the ribbon
                                                    // panel source collection is expanded first. The
                                                    // definition found by PanelId then becomes the
                                                    // search root, if it has a tree node.
                                                    if (null != db)
                                                    {
                                                        //展开根节点
                                                        if (null != db.RibbonRoot)
                                                        {
                                                            ZcUd.RibbonPanelSourceCollection rpsc = db.RibbonRoot.RibbonPanelSourceCollection;
                                                            if (null != rpsc)
                                                            {
                                                                if (null != rpsc.CuiObjectEntityNode)
                                                                {
                                                                    ZwTreeViewItem tvi = rpsc.CuiObjectEntityNode as ZwTreeViewItem;
                                                                    if (null != tvi)
                                                                    {
                                                                        if (!tvi.IsExpanded)
                                                                        {
                                                                            tvi.IsExpanded = true;
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            //查找定义
                                                            var src = dbObj as ZcUd.RibbonPanelSourceReference;
                                                            if (null != src)
                                                            {
                                                                ZcUd.RibbonPanelSource srcDef = db.GetRibbonPanelSource(src.PanelId);
                                                                if (null != srcDef && null != srcDef.CuiObjectEntityNode)
                                                                {
                                                                    treeViewItemByDbObj = srcDef.CuiObjectEntityNode as ZwTreeViewItem;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (null == treeViewItemByDbObj)
                                                    return;
                                                // UpdateNode runs on the root before
                                                // ExpandPanelChildren walks the root's current
                                                // Items.
                                                treeViewItemByDbObj.UpdateNode();
                                                //展开节点的逻辑的与下面的CuiObjectEntityNode的逻辑相同，因为这里更新了节点，可能会需要重新定位
                                                if (null == treeViewItemByDbObj.Items)
                                                    return;
                                                ExpandPanelChildren(treeViewItemByDbObj, dbCuiObject);
                                            }
                                        }
                                    }
                                }
                                // This step runs whether the node existed from the start or
                                // appeared in the steps above. The parent is expanded if needed,
                                // then the node is selected and scrolled into view. A node with no
                                // parent is left untouched.
                                if (null != dbCuiObject.CuiObjectEntityNode)
                                {
                                    var wpfTvi = dbCuiObject.CuiObjectEntityNode as ZwTreeViewItem;
                                    if ((null != wpfTvi) && (null != wpfTvi.Parent))
                                    {
                                        var wpfTviParent = wpfTvi.Parent as ZwTreeViewItem;
                                        if (null != wpfTviParent)
                                        {
                                            //如果他的父节点没有展开，这因此展开节点一次。
                                            if (!wpfTviParent.IsExpanded)
                                            {
                                                wpfTviParent.IsExpanded = true;
                                            }
                                        }
                                        wpfTvi.IsSelected = true;
                                        //使可视范围显示当前节点
                                        wpfTvi.BringIntoView();
                                    }
                                }
                            }
                        }
                    }
                    break;
                case MsgType.UITREE_SEARCH:
                    {
                        // Items no longer under this tree are dropped first, so a search never
                        // selects a detached node. An empty list ends the search without sending
                        // CUIMGR_POSTDRAG.
                        m_Items.RemoveAll(item => !IsInTree(item));
                        if (m_Items.Count == 0)
                            return;
                        // lParam must be a boxed bool. When it is true, the first match at or
                        // after the start item is taken; when it is false, the first match is
                        // passed over and the next one is taken.
                        bool bIsNextSearch = (bool)lParam;
                        if (wParam == null)
                            return;
                        string search = wParam.ToString();
                        ZwTreeViewItem SelectedItem = m_selected;
                        // If the cached selection is missing or has left the tree, the scan starts
                        // at the first registered item.
                        if (SelectedItem == null || !IsInTree(SelectedItem))
                        {
                            SelectedItem = m_Items[0];
                        }
                        int nIndex = m_Items.IndexOf(SelectedItem);
                        // nBorder remembers the start position, so the wrap-around pass covers
                        // only the indexes before it. Each item is therefore examined at most once
                        // per search.
                        int nBorder = nIndex;
                        bool bFind = false;
                        // Example: the headers are A, AB, C and ABD, AB is selected at index 1,
                        // and the search text is "A". With lParam true, AB itself is chosen. With
                        // false, AB is passed over, C doesn't match, and ABD at index 3 is chosen.
                        for (; nIndex < m_Items.Count; nIndex++)
                        {
                            // The header's ToString text is tested with an ordinal, case-sensitive
                            // substring match. An empty header never matches.
                            if (!string.IsNullOrEmpty(m_Items[nIndex].Header.ToString()) && m_Items[nIndex].Header.ToString().Contains(search))
                            {
                                if (!bIsNextSearch)
                                {
                                    bIsNextSearch = true;
                                }
                                else
                                {
                                    Expand(m_Items[nIndex]);
                                    m_Items[nIndex].IsSelected = true;
                                    m_Items[nIndex].BringIntoView();
                                    bFind = true;
                                    break;
                                }
                            }
                        }

                        // The wrap-around pass runs from index 0 up to the start position. The
                        // pass-over flag carries over from the first pass, so a skip already used
                        // is not repeated. If neither pass finds a match, the selection stays as
                        // it was.
                        nIndex = 0;
                        if (!bFind)
                        {
                            for (; nIndex < nBorder; nIndex++)
                            {
                                if (!string.IsNullOrEmpty(m_Items[nIndex].Header.ToString()) && m_Items[nIndex].Header.ToString().Contains(search))
                                {
                                    if (!bIsNextSearch)
                                    {
                                        bIsNextSearch = true;
                                    }
                                    else
                                    {
                                        Expand(m_Items[nIndex]);
                                        m_Items[nIndex].IsSelected = true;
                                        m_Items[nIndex].BringIntoView();
                                        bFind = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // CUIMGR_POSTDRAG is sent after every search that gets this far, whether
                        // or not a match was found.
                        ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.CUIMGR_POSTDRAG, null, null);
                    }
                    break;
            }
        }
        #endregion
    }
}
