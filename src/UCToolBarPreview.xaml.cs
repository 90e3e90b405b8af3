/*
 * Shows a selected CUI toolbar as a row of preview items and lets the user drag CUI objects onto
 * those items to insert them into that toolbar. setData turns each toolbar item into a separator,
 * a UCToolBarButton or an editable UCToolBarControl, and wires mouse and drag handlers that
 * clearItems later detaches. A drag starts from the point saved on left mouse down and carries the
 * item's object under the "ZcUd.CuiObject_DRAG" format. On a drop, processDrop inserts it,
 * rebuilds the preview and refreshes the tree node. Incoming messages move focus to, or refresh
 * the image of, buttons with a matching command, so unInit must be called to unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ZwRibbonBase;
using ZcUd;

namespace SollaTro
{
    public partial class UCToolBarPreview : UserControlBase, IZwWpfMsg
    {
        #region 成员属性
        /// <summary>
        /// Root-relative position of the last left mouse press on any preview item; the move
        /// handlers compare against it to decide when a drag begins. One field serves every item.
        /// </summary>
        protected Point mStartDragpoint;
        /// <summary>
        /// Toolbar currently previewed. It is null when setData got no ICuiToolBarPreview, and then
        /// the drag-over and drop handlers return early.
        /// </summary>
        protected Toolbar mToolbar;
        protected bool mIsDragIn = false;
        /// <summary>
        /// Holds only UCToolBarButton items, never separators or UCToolBarControl items. It is
        /// created lazily in addSubElement and searched by OnMessage for matching commands.
        /// </summary>
        private List<UCToolBarButton> mToolbarList;
        #endregion

        #region 构造函数
        public UCToolBarPreview()
        {
            this.InitializeComponent();
            // The caption is looked up from the resource key ID_CUI_TOOLBAR_PREVIEW.
            this.toolBarBtn.Content = CuiResourceUtil.GetString("ID_CUI_TOOLBAR_PREVIEW");
            this.toolBarBtn.HorizontalContentAlignment = HorizontalAlignment.Left;
            this.toolbarPreview.AllowDrop = true;
            // These two subscriptions are exactly the ones unInit removes; without unInit the
            // message center keeps sending to this control.
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.CUI_MSG_TOOLBAR_PREVIEW_UPDATE);
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(this, MsgType.CUI_MSG_TOOLBAR_ITEM_UPDATE_IMAGE);

            // Runs after InitializeComponent so that toolbarPreview exists when its background is
            // set.
            updateStyle();
        }

        /// <summary>
        /// Tear-down counterpart of the constructor. It detaches item handlers before the children
        /// are dropped, forgets the toolbar and leaves the message center.
        /// </summary>
        public void unInit()
        {
            clearItems(this.toolbarPreview);
            this.toolbarPreview.Children.Clear();
            mToolbar = null;
            ZwWpfHelp.m_MsgCenter.UnSubscribeMsg(this, MsgType.CUI_MSG_TOOLBAR_PREVIEW_UPDATE);
            ZwWpfHelp.m_MsgCenter.UnSubscribeMsg(this, MsgType.CUI_MSG_TOOLBAR_ITEM_UPDATE_IMAGE);
        }
        #endregion

        #region 函数
        /// <summary>
        /// Rebuilds the preview from scratch. Handlers are detached first, because clearItems walks
        /// the children that Children.Clear removes next. Any argument that is not an
        /// ICuiToolBarPreview, null included, leaves an empty preview with mToolbar set to null.
        /// </summary>
        public void setData(Object data)
        {
            clearItems(this.toolbarPreview);
            this.toolbarPreview.Children.Clear();
            mToolbar = null;
            if (data is ICuiToolBarPreview)
            {
                mToolbar = (data as ICuiToolBarPreview).PreviewToolbar;
            }
            if (mToolbar != null && mToolbar.ToolbarItems != null)
            {
                previewWindow.Header = mToolbar.PropName;
                // Items are read only when ToolbarItems is a CuiObjectContainer; any other
                // collection type adds nothing, though the header is still set.
                CuiObjectContainer subElements = mToolbar.ToolbarItems as CuiObjectContainer;
                if (subElements != null)
                {
                    foreach (var item in subElements)
                    {
                        if (item != null)
                        {
                            addSubElement(this.toolbarPreview, item);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only the RGB channels of the ribbon menu color are copied; Color.FromRgb makes the brush
        /// fully opaque.
        /// </summary>
        public void updateStyle()
        {
            System.Windows.Media.Color bkgColor = Color.FromRgb(ZwWpfHelp.mRibbonMenuBkgColor.R, ZwWpfHelp.mRibbonMenuBkgColor.G, ZwWpfHelp.mRibbonMenuBkgColor.B);
            System.Windows.Media.Brush brush = new System.Windows.Media.SolidColorBrush(bkgColor);
            toolbarPreview.Background = brush;
        }
        /// <summary>
        /// Maps one toolbar item to a preview child. Buttons and flyouts get a UCToolBarButton, a
        /// button flagged as a separator gets a thin bar instead, a ToolbarControl gets a
        /// UCToolBarControl, and any other type adds nothing.
        /// </summary>
        void addSubElement(System.Windows.Controls.WrapPanel toolbar, CuiObject element)
        {
            if (element == null)
            {
                return;
            }
            if (element is ToolbarButton || element is ToolbarFlyout)
            {
                string image = string.Empty;
                if (element is ToolbarButton)
                {
                    ToolbarButton item = element as ToolbarButton;
                    if (item != null)
                    {
                        // IsSeparator is a string, and "true" in any letter case, such as "TRUE",
                        // counts. The result is a 1 by 25 bar in the menu border color, and the
                        // method returns before any button or handler is made, so separators never
                        // enter mToolbarList.
                        if (string.Equals(item.IsSeparator, "true", StringComparison.CurrentCultureIgnoreCase))
                        {
                            Border sep = new Border();
                            sep.Width = 1;
                            sep.Height = 25;
                            Color sepColor = Color.FromRgb(ZwWpfHelp.mRibbonMenuBorderBkgColor.R, ZwWpfHelp.mRibbonMenuBorderBkgColor.G, ZwWpfHelp.mRibbonMenuBorderBkgColor.B);
                            System.Windows.Media.Brush brush = new System.Windows.Media.SolidColorBrush(sepColor);
                            sep.Background = brush;
                            toolbar.Children.Add(sep);
                            return;
                        }
                        else
                        {
                            image = item.PropSmallImage;
                        }
                    }
                }
                else if (element is ToolbarFlyout)
                {
                    ToolbarFlyout item = element as ToolbarFlyout;
                    if (item != null)
                    {
                        image = item.PropSmallImage;
                    }
                }


                UCToolBarButton button = new UCToolBarButton();
                button.objData = element;
                // The message center is asked for this element's image, and the result is read
                // from the shared ZwWpfHelp.G_TempImage on the next line, so these two steps must
                // stay together and in this order.
                ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.CUI_MSG_SEND_IMAGE, null, element);
                button.ImageSource = ZwWpfHelp.G_TempImage as ImageSource;
                // Click opens the editor, and the preview-level mouse and drag handlers below make
                // each button both a drag source and a drop target. clearItems detaches this same
                // set.
                button.Click += toolBarButton_Click;

                button.PreviewMouseLeftButtonDown += previewMouseLeftButtonDown;
                button.PreviewMouseMove += toolBarButton_PreviewMouseMove;
                button.PreviewDragOver += toolBarButton_PreviewDragOver;
                button.PreviewDragLeave += toolBarButton_PreviewDragLeave;
                button.PreviewDrop += toolBarButton_PreviewDrop;
                button.AllowDrop = true;
                toolbar.Children.Add(button);
                if (mToolbarList == null)
                {
                    mToolbarList = new List<UCToolBarButton>();
                }
                mToolbarList.Add(button);
            }
            else if (element is ToolbarControl)
            {
                // Controls get a fixed width of 65 and are editable. They open the editor on
                // MouseLeftButtonUp instead of Click and are never added to mToolbarList, so
                // OnMessage does not reach them.
                UCToolBarControl button = new UCToolBarControl();
                button.Width = 65;
                button.IsEditable = true;
                button.objData = element;

                button.MouseLeftButtonUp += toolBarControl_MouseLeftButtonUp;


                button.PreviewMouseLeftButtonDown += previewMouseLeftButtonDown;
                button.PreviewMouseMove += toolBarControl_PreviewMouseMove;
                button.PreviewDragOver += toolBarControl_PreviewDragOver;
                button.PreviewDragLeave += toolBarControl_PreviewDragLeave;
                button.PreviewDrop += toolBarControl_PreviewDrop;
                button.AllowDrop = true;
                toolbar.Children.Add(button);
            }
        }
        /// <summary>
        /// Detaches the handlers that addSubElement attached, so the children being removed no
        /// longer call back into this control, and empties mToolbarList. It does not remove the
        /// children itself; callers do that right after. Separators pass through untouched.
        /// </summary>
        void clearItems(WrapPanel stack)
        {
            if (stack == null || stack.Children == null)
            {
                return;
            }
            var elements = stack.Children;
            foreach (FrameworkElement item in elements)
            {
                if (item != null)
                {
                    if (item is UCToolBarButton)
                    {
                        UCToolBarButton button = item as UCToolBarButton;
                        button.Click -= toolBarButton_Click;
                        button.PreviewMouseLeftButtonDown -= previewMouseLeftButtonDown;
                        button.PreviewMouseMove -= toolBarButton_PreviewMouseMove;
                        button.PreviewDragOver -= toolBarButton_PreviewDragOver;
                        button.PreviewDragLeave -= toolBarButton_PreviewDragLeave;
                        button.PreviewDrop -= toolBarButton_PreviewDrop;
                    }
                    else if (item is UCToolBarControl)
                    {
                        UCToolBarControl button = item as UCToolBarControl;
                        button.MouseLeftButtonUp -= toolBarControl_MouseLeftButtonUp;

                        button.PreviewMouseMove -= toolBarControl_PreviewMouseMove;
                        button.PreviewDragOver -= toolBarControl_PreviewDragOver;
                        button.PreviewDragLeave -= toolBarControl_PreviewDragLeave;
                        button.PreviewDrop -= toolBarControl_PreviewDrop;
                    }
                }
            }
            if (mToolbarList != null)
            {
                mToolbarList.Clear();
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Asks the editor to show the clicked item by sending its data object as wParam with
        /// CUI_MSG_CUSTOMIZE_EDIT_SHOW.
        /// </summary>
        void toolBarButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is UCToolBarButton)
            {
                UCToolBarButton button = sender as UCToolBarButton;
                if (button != null)
                {
                    object element = button.objData;
                    ZwWpfHelp.m_MsgCenter.SendMessage(sender, null, MsgType.CUI_MSG_CUSTOMIZE_EDIT_SHOW, element, null);
                }
            }
        }

        /// <summary>
        /// Shared by buttons and controls. GetPosition(null) measures from the root element, the
        /// same reference the move handlers use, so the difference between the two points is
        /// meaningful.
        /// </summary>
        void previewMouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            mStartDragpoint = e.GetPosition(null);
        }

        /// <summary>
        /// Starts a drag only while the left button is held and the pointer has moved past the
        /// system minimum on either axis. Example: press at (100, 50) and move to (103, 58), so
        /// diff is (-3, -8), and if the vertical minimum is under 8 the drag begins. DoDragDrop
        /// runs until the drop ends and offers only Copy.
        /// </summary>
        void toolBarButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point mpos = e.GetPosition(null);
            Vector diff = this.mStartDragpoint - mpos;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    UCToolBarButton item = sender as UCToolBarButton;

                    if (item != null && item.objData != null)
                    {

                        DataObject objData = new DataObject();
                        // This format string is the key that getSourceObject looks for on the drop
                        // side; both places must use the same text.
                        objData.SetData("ZcUd.CuiObject_DRAG", item.objData);
                        DragDrop.DoDragDrop(item, objData, DragDropEffects.Copy);
                    }
                }
            }
        }
        /// <summary>
        /// Checks each drag-over against the previewed toolbar. An insertable CuiObject lights the
        /// target's insertion line and offers Copy, while a refused one shows None. With no
        /// toolbar, a different sender type or no CuiObject in the data, the method returns without
        /// setting Effects or Handled.
        /// </summary>
        void toolBarButton_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (this.mToolbar == null)
            {
                return;
            }
            if (!(sender is UCToolBarButton))
            {
                return;
            }
            UCToolBarButton button = sender as UCToolBarButton;
            if (button == null)
            {
                return;
            }
            bool canInsert = false;

            CuiObject source = getSourceObject(e);
            if (source == null)
            {
                return;
            }

            // Drag-over calls canInsertCuiObject with true, while processDrop calls it with false
            // just before the real insert.
            if (mToolbar.canInsertCuiObject(source, true))
            {
                canInsert = true;
            }

            if (canInsert)
            {
                button.DrawLine = true;
                button.InvalidateVisual();
                e.Effects = DragDropEffects.Copy;
            }
            else
                e.Effects = DragDropEffects.None;

            // Marking the event handled stops it from routing on to other handlers once the effect
            // is chosen.
            e.Handled = true;
            base.OnPreviewDragOver(e);
        }

        void toolBarButton_PreviewDragLeave(object sender, DragEventArgs e)
        {
            if (!(sender is UCToolBarButton))
            {
                return;
            }
            UCToolBarButton item = sender as UCToolBarButton;
            if (item == null)
            {
                return;
            }
            // The line is cleared whether or not it was drawn, so a refused drag-over that set no
            // line is harmless here.
            base.OnDragLeave(e);

            item.DrawLine = false;
            item.InvalidateVisual();
        }

        /// <summary>
        /// Inserts the dragged object using the button it landed on as the target, then clears that
        /// button's insertion line and marks the drop handled.
        /// </summary>
        void toolBarButton_PreviewDrop(object sender, DragEventArgs e)
        {
            if (this.mToolbar == null)
            {
                return;
            }
            if (!(sender is UCToolBarButton))
            {
                return;
            }
            UCToolBarButton item = sender as UCToolBarButton;
            if (item == null || item.objData == null)
            {
                return;
            }
            // targetObj is null when objData is not a CuiObject, and it is passed on to
            // processDrop unchanged.
            var targetObj = item.objData as CuiObject;

            processDrop(targetObj, e);


            item.DrawLine = false;
            item.InvalidateVisual();



            e.Handled = true;
            base.OnDrop(e);
        }
        //control
        void toolBarControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Uses the same drag-start rule as toolBarButton_PreviewMouseMove, but for
            // UCToolBarControl items. The start point comes from the shared
            // previewMouseLeftButtonDown.
            Point mpos = e.GetPosition(null);
            Vector diff = this.mStartDragpoint - mpos;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    UCToolBarControl item = sender as UCToolBarControl;

                    if (item != null && item.objData != null)
                    {

                        DataObject objData = new DataObject();
                        objData.SetData("ZcUd.CuiObject_DRAG", item.objData);
                        DragDrop.DoDragDrop(item, objData, DragDropEffects.Copy);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the editor for the control's item when the button is released, sending the same
        /// message the button Click path uses.
        /// </summary>
        void toolBarControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is UCToolBarControl)
            {
                UCToolBarControl button = sender as UCToolBarControl;
                if (button != null)
                {
                    object element = button.objData;
                    ZwWpfHelp.m_MsgCenter.SendMessage(sender, null, MsgType.CUI_MSG_CUSTOMIZE_EDIT_SHOW, element, null);
                }
            }
        }
        /// <summary>
        /// Matches the button drag-over step for step; it differs only in the sender type it
        /// accepts.
        /// </summary>
        void toolBarControl_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (this.mToolbar == null)
            {
                return;
            }
            if (!(sender is UCToolBarControl))
            {
                return;
            }
            UCToolBarControl button = sender as UCToolBarControl;
            if (button == null)
            {
                return;
            }
            bool canInsert = false;

            CuiObject source = getSourceObject(e);
            if (source == null)
            {
                return;
            }

            if (mToolbar.canInsertCuiObject(source, true))
            {
                canInsert = true;
            }

            if (canInsert)
            {
                button.DrawLine = true;
                button.InvalidateVisual();
                e.Effects = DragDropEffects.Copy;
            }
            else
                e.Effects = DragDropEffects.None;

            e.Handled = true;
            base.OnPreviewDragOver(e);
        }

        void toolBarControl_PreviewDragLeave(object sender, DragEventArgs e)
        {
            if (!(sender is UCToolBarControl))
            {
                return;
            }
            UCToolBarControl item = sender as UCToolBarControl;
            if (item == null)
            {
                return;
            }
            base.OnDragLeave(e);

            item.DrawLine = false;
            item.InvalidateVisual();
        }

        /// <summary>
        /// A drop on a control runs the same processDrop path as a drop on a button.
        /// </summary>
        void toolBarControl_PreviewDrop(object sender, DragEventArgs e)
        {
            if (this.mToolbar == null)
            {
                return;
            }
            if (!(sender is UCToolBarControl))
            {
                return;
            }
            UCToolBarControl item = sender as UCToolBarControl;
            if (item == null || item.objData == null)
            {
                return;
            }
            var targetObj = item.objData as CuiObject;

            processDrop(targetObj, e);


            item.DrawLine = false;
            item.InvalidateVisual();



            e.Handled = true;
            base.OnDrop(e);
        }
        #endregion

        #region 拖放相关
        /// <summary>
        /// Returns the dragged object only when the data carries exactly the "ZcUd.CuiObject_DRAG"
        /// format (the Equals check is ordinal and case-sensitive) and the payload is a CuiObject.
        /// Every other case gives null, including a null or empty format list.
        /// </summary>
        CuiObject getSourceObject(System.Windows.DragEventArgs e)
        {
            string[] allformats = e.Data.GetFormats();
            string selectedStr = null;
            if (allformats == null)
            {
                return null;
            }
            if (allformats.Length <= 0)
            {
                return null;
            }
            foreach (var item in allformats)
            {
                if (item != null && item.Equals("ZcUd.CuiObject_DRAG"))
                {
                    selectedStr = item;
                    break;
                }
            }
            if (selectedStr == null)
            {
                return null;
            }
            else
            {
                object data = e.Data.GetData(selectedStr);
                if (data == null)
                {
                    return null;
                }
                CuiObject source = data as CuiObject;
                return source;
            }
        }
        /// <summary>
        /// Inserts the dragged object into mToolbar with targetObj as the target, then brings the
        /// views back in line. After a successful insert, the preview is rebuilt through setData
        /// and the toolbar's tree node is refreshed. The node that NeedFocusedNode returns is then
        /// selected and scrolled into view, and CUI_MSG_TOOLBAR_TREENODE_UPDATE goes out with
        /// targetObj.
        /// </summary>
        void processDrop(CuiObject targetObj, System.Windows.DragEventArgs e)
        {
            CuiObject source = getSourceObject(e);
            if (source == null)
            {
                return;
            }
            if (mToolbar.canInsertCuiObject(source, false))
            {
				bool isImport = false;
                Database sourceDB = source.Database;
				Database targetDB = mToolbar.Database;
                // Example: a source group "A" and a target group "B" set isImport. Equal names, or
                // a null database on either side, leave it false.
                if (sourceDB != null && targetDB != null && sourceDB.MenuGroupName != targetDB.MenuGroupName)
                {
					isImport = true;
                }
                if (mToolbar.insertCuiObject(targetObj, source, isImport, true,CuiMenuCmdOp.Add))
                {
                    // mToolbar is passed in before setData clears the field, and the lines below
                    // read mToolbar as setData left it.
                    setData(mToolbar);
                    if (mToolbar.CuiObjectEntityNode != null)
                    {
                        ZwTreeViewItem targetNode = mToolbar.CuiObjectEntityNode as ZwTreeViewItem;
                        if (targetNode != null)
                        {
                            targetNode.UpdateNode();
                            ZwTreeViewItem focusedNode = targetNode.NeedFocusedNode(targetObj, false, true);
                            if (focusedNode != null)
                            {
                                focusedNode.IsSelected = true;
                                focusedNode.BringIntoView();
                            }
                            // Sent through this class's SendMessage, which forwards the message
                            // unchanged to the shared message center.
                            SendMessage(null, null, MsgType.CUI_MSG_TOOLBAR_TREENODE_UPDATE, targetObj, null);
                        }
                    }
                }
            }
        }

        #endregion
        #region IZwWpfMsg 成员

        /// <summary>
        /// Both outgoing methods only forward to the shared message center, with their arguments
        /// unchanged.
        /// </summary>
        public void SendMessage(Object sender, Object oTarget, MsgType nId, Object wParam, Object lParam)
        {
            ZwWpfHelp.m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void PostMessage(Object sender, Object oTarget, MsgType nId, Object wParam, Object lParam)
        {
            ZwWpfHelp.m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
        }

        /// <summary>
        /// Handles the two subscribed message types; any other id returns at once.
        /// </summary>
        public void OnMessage(MsgType nId, Object wParam, Object lParam)
        {
            switch (nId)
            {
                // Finds the first unfocused button whose data is both an ICuiCommand and a
                // CuiObject and Equals the command in wParam, and focuses it. It then focuses that
                // item's tree node only if the node is already selected. A matching button that
                // already has focus is skipped and the search goes on, so if no other button
                // matches, nothing changes.
                case MsgType.CUI_MSG_TOOLBAR_PREVIEW_UPDATE:
                    {
                        if (wParam == null)
                        {
                            return;
                        }
                        if (!(wParam is ICuiCommand))
                        {
                            return;
                        }
                        ICuiCommand command = wParam as ICuiCommand;
                        if (command == null)
                        {
                            return;
                        }
                        if (mToolbarList == null)
                        {
                            return;
                        }
                        if (mToolbarList.Count <= 0)
                        {
                            return;
                        }
                        UCToolBarButton button = null;
                        ZwTreeViewItem node = null;
                        foreach (var item in mToolbarList)
                        {
                            if (item == null)
                            {
                                continue;
                            }
                            object itemData = item.objData;
                            if (itemData == null)
                            {
                                continue;
                            }
                            if (!(itemData is ICuiCommand))
                            {
                                continue;
                            }
                            if (!(itemData is CuiObject))
                            {
                                continue;
                            }
                            ICuiCommand dataCom = itemData as ICuiCommand;
                            if (dataCom == null)
                            {
                                continue;
                            }
                            if (!dataCom.Equals(command))
                            {
                                continue;
                            }
                            if (item.IsFocused)
                            {
                                continue;
                            }
                            button = item;
                            CuiObject temp = itemData as CuiObject;
                            if (temp != null)
                            {
                                if (temp.CuiObjectEntityNode != null)
                                {
                                    if (temp.CuiObjectEntityNode is ZwTreeViewItem)
                                    {
                                        node = temp.CuiObjectEntityNode as ZwTreeViewItem;
                                    }
                                }
                            }
                            break;
                        }
                        if (button != null)
                        {
                            button.Focus();
                        }
                        // node is set only alongside a matched button whose CuiObjectEntityNode is
                        // a ZwTreeViewItem, so tree focus moves only after a match.
                        if (node != null && node.IsSelected)
                        {
                            node.Focus();
                        }
                    }
                    break;
                // Refreshes the image of every button whose command has the same
                // CommandMenuMacroID as wParam. Unlike the case above, it does not stop at the
                // first match, and it focuses each matching button that is not already focused.
                case MsgType.CUI_MSG_TOOLBAR_ITEM_UPDATE_IMAGE:
                    if (wParam == null && !(wParam is ICuiCommand))
                    {
                        return;
                    }
                    // Anything that is not an ICuiCommand, including null, stops here through the
                    // cast check.
                    ICuiCommand updatedCommand = wParam as ICuiCommand;
                    if (updatedCommand == null)
                    {
                        return;
                    }
                    if (mToolbarList == null)
                    {
                        return;
                    }
                    if (mToolbarList.Count <= 0)
                    {
                        return;
                    }
                    foreach (var item in mToolbarList)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        object itemData = item.objData;
                        if (itemData == null)
                        {
                            continue;
                        }
                        if (!(itemData is ICuiCommand))
                        {
                            continue;
                        }
                        ICuiCommand temp = itemData as ICuiCommand;
                        if (temp == null)
                        {
                            continue;
                        }
                        if (temp.CommandMenuMacroID != updatedCommand.CommandMenuMacroID)
                        {
                            continue;
                        }
                        if (!item.IsFocused)
                        {
                            item.Focus();
                        }
                        // Same request-then-read of ZwWpfHelp.G_TempImage as in addSubElement,
                        // repeated for each match. The image is requested for the incoming
                        // command, not for the button's own data.
                        ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.CUI_MSG_SEND_IMAGE, null, updatedCommand);
                        item.ImageSource = ZwWpfHelp.G_TempImage as ImageSource;
                    }
                    break;
                default:
                    return;
            }
        }
        #endregion
    }
}
