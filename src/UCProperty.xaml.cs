/*
 * Hosts a Windows Forms PropertyGrid in a WPF panel, chooses what it shows from message-center
 * notifications, and turns user edits into modified flags and broadcast messages. Init subscribes
 * this panel to five message ids on the shared m_MsgCenter, and UnInit has to remove the same ids.
 * Each selection change forces categorized sorting and attaches a one-shot Paint handler. That
 * handler reorders the top-level categories by writing private fields of the grid through
 * reflection, then restores the earlier sort. An edited value marks the object's Database as
 * modified, updates revision flags on the item, its macro or its workspace, and sends a message
 * chosen by the label of the changed row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ZwRibbonBase;
using System.Reflection;

namespace SollaTro
{
    /// <summary>
    /// UCProperty.xaml 的交互逻辑
    /// </summary>
    public partial class UCProperty : UserControlBase, ZwRibbonBase.IZwWpfMsg
    {
        /// <summary>
        /// The same static message center read by UCInformation, so both panels publish and
        /// subscribe through one object.
        /// </summary>
        CWpfMessageCenter m_MsgCenter = ZwWpfHelp.m_MsgCenter;
        public UCProperty()
        {
            // Init must come after InitializeComponent because it writes to BtnLabel, which exists
            // only once the markup has loaded.
            InitializeComponent();
            Init();
            this.PropertyGrid.SelectedObjectsChanged += new EventHandler(PropertyGrid_SelectedObjectsChanged);
            this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(PropertyGrid_PropertyValueChanged);
            // Losing focus moves the grid's selection back to its first top-level entry, the same
            // step PropertyGrid_Paint ends with.
            this.LostFocus += new RoutedEventHandler(PropertyGrid_FocusChanged);
            updateStyle();
        }

        public void updateStyle()
        { 
            // Sets the grid's line colour to a medium grey (180,180,180).
            this.PropertyGrid.LineColor = System.Drawing.Color.FromArgb(180,180,180);
        }
        /// <summary>
        /// Handles every edit made in the grid. Only a CuiObject that has a Database is acted on;
        /// any other selection returns before anything is flagged or sent.
        /// </summary>
        void PropertyGrid_PropertyValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            // PropertyGrid_Paint detaches itself after it runs, so attaching it here schedules one
            // more category re-sort on the next repaint after an edit.
            this.PropertyGrid.Paint += new System.Windows.Forms.PaintEventHandler(PropertyGrid_Paint);

            object objSel = this.PropertyGrid.SelectedObject;
            if (null == objSel)
                return;
            if (!(objSel is ZcUd.CuiObject))
                return;
            ZcUd.CuiObject cuiSel = objSel as ZcUd.CuiObject;
            if (null == cuiSel)
                return;
            // After any edit the alias and label properties of the edited object are set read-only
            // through CuiAttributeHelper.
            ZcUd.CuiAttributeHelper.SetPropertyReadOnly(cuiSel, "PropAliasName", true);
            ZcUd.CuiAttributeHelper.SetPropertyReadOnly(cuiSel, "PropLabel", true);

            ZcUd.Database db = cuiSel.Database;
            if (null != db)
            {
                db.Modified = true;
                // DATABASE_MODIFY goes out before ChangedItem is checked, so the database is
                // flagged and announced even when the grid reports no changed row.
                SendMessage(null, null, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.DATABASE_MODIFY, cuiSel, null);

                System.Windows.Forms.GridItem gridChange = e.ChangedItem;
                if (null == gridChange)
                    return;
                //判断是哪个属性变化了
                if (cuiSel is ZcUd.WorkspaceConfig)
                {
                    ZcUd.WorkspaceConfig wsConfig = cuiSel as ZcUd.WorkspaceConfig;
                    ZcUd.Database dbLoc = (wsConfig as ZcUd.CuiObject).Database;
                    if (null != dbLoc)
                    {
                        ZcUd.Workspace ws = dbLoc.GetWorkspace((wsConfig as ZcUd.CuiObject).PropName);
                        if (null != ws)
                            ws.ChangeModifiedRev(true);
                    }
                }
                // Row labels are compared with localized display names from DbResourceUtil, so
                // these branches match only while the grid shows the same resource strings.
                if (cuiSel is ZcUd.ICuiCommand)
                {
                    if (gridChange.Label == ZcUd.DbResourceUtil.GetString("ZcUd_PropName_DisplayName")
                        || gridChange.Label == ZcUd.DbResourceUtil.GetString("ZcUd_PropCommandName_DisplayName"))
                    {
                        // A change to the name or command-name row tells listeners that the
                        // command itself changed.
                        SendMessage(null, null, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.COMMAND_CHANGECMD, objSel, null);
                    }
                    else  if (gridChange.Label == ZcUd.DbResourceUtil.GetString("ZcUd_PropSmallImage_DisplayName"))
                    {
                        // A small-image change is announced, and COMMAND_SELECT is then re-sent
                        // with this panel as sender so views showing the command can pick up the
                        // new picture.
                        SendMessage(null, null, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.COMMAND_MODIFYSMALLIMAGE, objSel, null);
                        //需要将对应的控件显示图片也要改变图片
                        if (objSel is ZcUd.ICuiCommand)
                        {
                            ZcUd.ICuiCommand objCmd = objSel as ZcUd.ICuiCommand;
                            if (objCmd != null)
                            {
                                SendMessage(this, null, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.COMMAND_SELECT, objCmd, null);
                            }
                        }
                    }
                    else if (gridChange.Label == ZcUd.DbResourceUtil.GetString("ZcUd_PropLargeImage_DisplayName"))
                    {
                        // A large-image change sends only COMMAND_SELECT, with lParam set to true
                        // instead of null.
                        SendMessage(this, null, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.COMMAND_SELECT, objSel, true);
                    }
                    // Rows under the command-name or image categories set the revision flag on the
                    // menu macro found through CommandMenuMacroID, not on the command. Edits
                    // anywhere else flag the command itself. If no macro is found, nothing is
                    // flagged.
                    if (gridChange.Parent.Label == ZcUd.DbResourceUtil.GetString("IDPC_COMMAND_NAME")
                        || gridChange.Parent.Label == ZcUd.DbResourceUtil.GetString("IDPC_IMAGE_NAME"))
                    {
                        ZcUd.ICuiCommand SelCommand = cuiSel as ZcUd.ICuiCommand;
                        if (SelCommand != null)
                        {
                            ZcUd.MenuMacro m = cuiSel.Database.MenuGroup.GetmMenuMarcoByMacroId(SelCommand.CommandMenuMacroID);
                            if (m != null)
                                (m.Macro as ZcUd.CuiObject).ChangeModifiedRev(true);
                        }
                    }
                    else
                    {
                        cuiSel.ChangeModifiedRev(true);
                    }
                }
                else if (cuiSel is ZcUd.ICuiAccelerator)
                {
                    // For a shortcut, rows outside the access category flag the macro reached
                    // through Accelerator.MenuItem.MacroRef, and rows inside it flag the shortcut
                    // object itself.
                    if (gridChange.Parent.Label != ZcUd.DbResourceUtil.GetString("IDPC_ACCESS_NAME"))
                    {
                        ZcUd.MenuAccelerator accelerator = cuiSel as ZcUd.MenuAccelerator;
                        ZcUd.MenuMacro m = accelerator.Accelerator.MenuItem.MacroRef.getMenuMacro();
                        if (m != null)
                        {
                            (m.Macro as ZcUd.CuiObject).ChangeModifiedRev(true);
                        }
                    }
                    else
                    {
                        cuiSel.ChangeModifiedRev(true);
                    }

                    // ACCELERATOR_CHANGE is sent for every shortcut edit, whichever object
                    // received the revision flag.
                    SendMessage(null, null, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.ACCELERATOR_CHANGE, cuiSel, null);
                }
                else
                    cuiSel.ChangeModifiedRev(true);

                // This check runs for every object type, commands included. A Name or Control
                // change sends CUISTRUCT_CHANGE with no parameters.
                if (gridChange.Label == ZcUd.DbResourceUtil.GetString("ZcUd_PropName_DisplayName")
                    || gridChange.Label == ZcUd.DbResourceUtil.GetString("ZcUd_PropControl_DisplayName"))
                {
                    SendMessage(null, null, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.CUISTRUCT_CHANGE, null, null);
                }

                if (gridChange.Label == ZcUd.DbResourceUtil.GetString("ZcUd_PropyUseTransparency_DisplayName"))
                {
                    // Refreshes the grid after the transparency row changes, so the rows are drawn
                    // again with current values.
                    this.PropertyGrid.Refresh();
                }
            }
        }

        /// <summary>
        /// currentPropEntries is a private field of PropertyGrid read through reflection. Its first
        /// element becomes the selected row whenever the panel loses focus.
        /// </summary>
        void PropertyGrid_FocusChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.GridItemCollection currentPropEntries = this.PropertyGrid.GetType().
                GetField("currentPropEntries", BindingFlags.NonPublic | BindingFlags.Instance).
                GetValue(this.PropertyGrid) as System.Windows.Forms.GridItemCollection;
            if (currentPropEntries != null && currentPropEntries.Count > 0)
            {
                this.PropertyGrid.SelectedGridItem = currentPropEntries[0];
            }
        }

        void PropertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            // Keeps the user's sort mode in Tag so PropertyGrid_Paint can restore it; a Tag that is
            // already set still holds it from a change that has not been painted yet. Categorized
            // sorting is forced so that the top-level entries are categories and can be reordered.
            if (null == this.PropertyGrid.Tag)
                this.PropertyGrid.Tag = this.PropertyGrid.PropertySort;
            this.PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.CategorizedAlphabetical;

            this.PropertyGrid.Paint -= new System.Windows.Forms.PaintEventHandler(PropertyGrid_Paint);
            this.PropertyGrid.Paint += new System.Windows.Forms.PaintEventHandler(PropertyGrid_Paint);
        }
        
        /// <summary>
        /// Reorders the top-level categories to follow the private string list "categorys" held by
        /// the selected object. An object without that field gets no reorder, but its first entry
        /// is still selected. Labels that are absent from the list get IndexOf -1 and sort to the
        /// front. For example, with categorys ["General","Images"] and entries Images, General,
        /// Other, the result is Other, General, Images. The LINQ orderby is stable, so ties keep
        /// their earlier order.
        /// </summary>
        void PropertyGrid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Reflection.FieldInfo fieldInfo = null;
            if (this.PropertyGrid.SelectedObject != null)
                fieldInfo = this.PropertyGrid.SelectedObject.GetType().GetField("categorys", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldInfo != null)
            {
                List<string> lstItems = fieldInfo.GetValue(this.PropertyGrid.SelectedObject) as List<string>;

                // Collapses before the private "entries" array is replaced and expands afterwards,
                // so the rows are laid out again in the new order.
                this.PropertyGrid.CollapseAllGridItems();
                System.Windows.Forms.GridItemCollection objItemColl = this.PropertyGrid.GetType().GetField("currentPropEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.PropertyGrid) as System.Windows.Forms.GridItemCollection;
                var gridOrderedList = from item in objItemColl.Cast<System.Windows.Forms.GridItem>()
                                      orderby lstItems.IndexOf(item.Label) ascending
                                      select item;
                System.Windows.Forms.GridItem[] aryItems = gridOrderedList.ToArray();
                objItemColl.GetType().GetField("entries", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objItemColl, aryItems);
                this.PropertyGrid.ExpandAllGridItems();
            }
            // Restores the sort mode that PropertyGrid_SelectedObjectsChanged stored in Tag.
            this.PropertyGrid.PropertySort = (System.Windows.Forms.PropertySort)this.PropertyGrid.Tag;
            this.PropertyGrid.Tag = null;

            // Detaching here makes the reorder run once for each attach instead of on every
            // repaint.
            this.PropertyGrid.Paint -= new System.Windows.Forms.PaintEventHandler(PropertyGrid_Paint);
            System.Windows.Forms.GridItemCollection currentPropEntries = this.PropertyGrid.GetType().
                GetField("currentPropEntries", BindingFlags.NonPublic | BindingFlags.Instance).
                GetValue(this.PropertyGrid) as System.Windows.Forms.GridItemCollection;
            if (currentPropEntries != null && currentPropEntries.Count > 0)
            {
                this.PropertyGrid.SelectedGridItem = currentPropEntries[0];
            }
        }

        #region 实现成员
        /// <summary>
        /// Sets the header text from resources and subscribes to the five message ids that
        /// OnMessage handles.
        /// </summary>
        private void Init()
        {
            BtnLabel.Content = CuiResourceUtil.GetString("ID_CUI3460");
            BtnLabel.HorizontalContentAlignment = HorizontalAlignment.Left;
            m_MsgCenter.SubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.ICONPREVIEW_ICONCHANGE);
            m_MsgCenter.SubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.OBJECT_SELECTCHANGE);
            m_MsgCenter.SubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.OBJECT_REMOVESELECTED);
            m_MsgCenter.SubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.TOOLBAR_DROP_CLEARCOMBOX);
            m_MsgCenter.SubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.SELECT_OBJECT);
        }

        /// <summary>
        /// Removes exactly the subscriptions added in Init; the two lists must be kept the same.
        /// </summary>
        public void UnInit()
        {
            m_MsgCenter.UnSubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.ICONPREVIEW_ICONCHANGE);
            m_MsgCenter.UnSubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.OBJECT_SELECTCHANGE);
            m_MsgCenter.UnSubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.OBJECT_REMOVESELECTED);
            m_MsgCenter.UnSubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.TOOLBAR_DROP_CLEARCOMBOX);
            m_MsgCenter.UnSubscribeMsg(this, (ZwRibbonBase.MsgType)ZwRibbonBase.eRibbonMsg.SELECT_OBJECT);
        }
        #endregion

        /// <summary>
        /// A selection in a combo box only asks for WORKSPACE_GETDATA, with no sender or
        /// parameters.
        /// </summary>
        public void zwCmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SendMessage(null, null, (MsgType)ZwRibbonBase.eRibbonMsg.WORKSPACE_GETDATA, null, null);
        }

        #region 自定义消息
        /// <summary>
        /// SendMessage and PostMessage pass their arguments unchanged to the shared message center.
        /// </summary>
        public void SendMessage(object sender, object oTarget, ZwRibbonBase.MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
        }

        public void PostMessage(object sender, object oTarget, ZwRibbonBase.MsgType nId, object wParam, object lParam)
        {
            m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
        }

        /// <summary>
        /// 实现消息映射
        /// </summary>
        public void OnMessage(ZwRibbonBase.MsgType nId, object wParam, object lParam)
        {
            // Handles the messages subscribed in Init. Any other id is ignored.
            switch(nId)
            {
                // wParam must be a string icon path. A selected command gets that path as both its
                // small and its big image, then the workspace data request, the small-image notice
                // and the database-modified notice follow in that order. Payloads that are not
                // strings change nothing.
                case (MsgType)(ZwRibbonBase.eRibbonMsg.ICONPREVIEW_ICONCHANGE):
                    {
                        if (wParam is string)
                        {
                            string strIconPath = wParam as string;
                            object objSel = this.PropertyGrid.SelectedObject;
                            if (null != objSel && objSel is ZcUd.ICuiCommand)
                            {
                                ZcUd.ICuiCommand cmd = objSel as ZcUd.ICuiCommand;
                                if (null != cmd)
                                {
                                    cmd.CmdSmallImage = strIconPath;
                                    cmd.CmdBigImage = strIconPath;
                                    SendMessage(null, null, (MsgType)ZwRibbonBase.eRibbonMsg.WORKSPACE_GETDATA, null, null);
                                    SendMessage(null, null, (MsgType)ZwRibbonBase.eRibbonMsg.COMMAND_MODIFYSMALLIMAGE, objSel, null);
                                    ZcUd.CuiObject cuiObj = objSel as ZcUd.CuiObject;
                                    if (null != cuiObj)
                                    {
                                        ZcUd.Database db = cuiObj.Database;
                                        if (null != db)
                                        {
                                            db.Modified = true;
                                            SendMessage(null, null, (MsgType)ZwRibbonBase.eRibbonMsg.DATABASE_MODIFY, cuiObj, null);
                                        }
                                    }
                                }
                            }
                            //属性变化会有越界问题显示，因此重新设置属性列表解决这个问题
                            PropertyGrid.SelectedObject = null;
                            // Assigning the object again also raises SelectedObjectsChanged, so
                            // the categorized re-sort runs again on the next paint.
                            PropertyGrid.SelectedObject = objSel;
                        }
                    }
                    break;
                // The grid is cleared first, so a null wParam leaves it empty. When lParam is a
                // UCCommand and wParam is a ToolbarControl, the grid shows a new CuiToolBarControl
                // wrapper. In every other case wParam is shown as it is.
                case (MsgType)(ZwRibbonBase.eRibbonMsg.OBJECT_SELECTCHANGE):
                case (MsgType)(ZwRibbonBase.eRibbonMsg.OBJECT_REMOVESELECTED):
                case (MsgType)(ZwRibbonBase.eRibbonMsg.TOOLBAR_DROP_CLEARCOMBOX):
                    {
                        PropertyGrid.SelectedObject = null;
                        if (wParam != null)
                        {
                            if (lParam != null)
                            {
                                if (lParam is UCCommand)
                                {
                                    ZcUd.ToolbarControl myCl = wParam as ZcUd.ToolbarControl;
                                    if (myCl != null)
                                    {
                                        // The wrapper is built with a null argument and receives
                                        // only the Control value of the toolbar control.
                                        ZcUd.CuiToolBarControl toolBarControl = new ZcUd.CuiToolBarControl(null);
                                        toolBarControl.Control = myCl.Control;
                                        PropertyGrid.SelectedObject = toolBarControl;
                                    }
                                    else
                                    {
                                        PropertyGrid.SelectedObject = wParam;
                                    }
                                }
                                else
                                {
                                    PropertyGrid.SelectedObject = wParam;
                                }
                            }
                            else
                            {
                                PropertyGrid.SelectedObject = wParam;
                            } 
                        }
                    }
                    break;
                // Unlike the cases above, a null wParam here keeps the current selection instead
                // of clearing the grid.
                case (MsgType)(ZwRibbonBase.eRibbonMsg.SELECT_OBJECT):
                    {
                        if (wParam != null)
                            PropertyGrid.SelectedObject = wParam;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
