/*
 * Holds static helpers for the customization editor. A table turns each context-menu command into
 * a text resource ID, two lookups read the customization file path from an object's database, and
 * a nested menu item relays messages. The table and the copy slot are static, so every caller in
 * the process shares the same values. Both path helpers read Database.CuixFilePathName and differ
 * only in how much they check before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using ZwRibbonBase;
using System.Windows;
using System.Windows.Markup;
using ZcUd;

namespace SollaTro
{
    public class CuiUCHelp
    {

        /// <summary>
        /// Starts null; being public and static, it is one slot shared by every caller rather than
        /// one per editor or object.
        /// </summary>
        public static object mCopyNode = null;
        /// <summary>
        /// Filled through Add in the initializer, so a repeated key would throw while the class is
        /// first initialized and make every CuiUCHelp member fail. A command left out has no entry:
        /// indexing it throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static Dictionary<EnumContextMenu, string> G_CmdString_Map = new Dictionary<EnumContextMenu, string>()
        {
            {EnumContextMenu.CTRLC, "ID_CUI3403"}, 
            {EnumContextMenu.CTRLV, "ID_CUI3404"},
            {EnumContextMenu.CTRLXC, "ID_CUI3525"},
            {EnumContextMenu.CTRLXV, "ID_CUI3526"},
            {EnumContextMenu.MARCO, "ID_CUI3405"},
            {EnumContextMenu.ADDSEPARATOR, "ID_CUI3406"},
            {EnumContextMenu.ALIAS, "ID_CUI3402"},
            {EnumContextMenu.CANCEL, "ID_CUI3173"},
            {EnumContextMenu.COMMAND, "ID_CUI3407"},
            {EnumContextMenu.COPY, "ID_CUI3408"},
            {EnumContextMenu.CREATEBUTTON, "ID_CUI3409"},
            {EnumContextMenu.CREATECOMBOBOX, "ID_CUI3410"},
            {EnumContextMenu.CREATE_CB_BUTTON_V, "ID_CUI3110"},
            {EnumContextMenu.CREATECUSTOMITEM, "ID_CUI3411"},
            {EnumContextMenu.CREATEEDIT, "ID_CUI3412"},
            {EnumContextMenu.CREATEEXPAND, "ID_CUI3418"},
            {EnumContextMenu.CREATELABEL, "ID_CUI3413"},
            {EnumContextMenu.CREATELISTBUTTON, "ID_CUI3414"},
            {EnumContextMenu.CREATESLIDER, "ID_CUI3415"},
            {EnumContextMenu.CREATESPINNER, "ID_CUI3416"},
            {EnumContextMenu.CREATESPLITBUTTON, "ID_CUI3417"},
            {EnumContextMenu.CREATESTATUSBAR, "ID_CUI3419"},
            {EnumContextMenu.EXPAND, "ID_CUI3523"},
            {EnumContextMenu.EXPORT, "ID_CUI3524"},
            {EnumContextMenu.IMAGE, "ID_CUI3529"},
            {EnumContextMenu.IMPORT, "ID_CUI3530"},
            {EnumContextMenu.MACROMANAGER, "ID_CUI3590"},
            {EnumContextMenu.MARCOMANAGER, "ID_CUI3531"},
            {EnumContextMenu.NEWBAR, "ID_CUI3545"},
            {EnumContextMenu.NEWMENUPANEL, "ID_CUI3542"},
            {EnumContextMenu.NEWSEARCHPANEL, "ID_CUI3543"},
            {EnumContextMenu.NEWPOPPANEL, "ID_CUI3544"},
            {EnumContextMenu.NEWSPLIT, "ID_CUI3545"},
            {EnumContextMenu.NEWTAB, "ID_CUI3546"},
            {EnumContextMenu.PASTE, "ID_CUI3539"},
            {EnumContextMenu.RELOAD, "ID_CUI3537"},
            {EnumContextMenu.RESET, "ID_CUI3538"},//重置备用
            {EnumContextMenu.TREEVIEW, "ID_CUI3536"},
            {EnumContextMenu.ZOOMOUT, "ID_CUI3534"},
            {EnumContextMenu.ZOOMIN, "ID_CUI3535"},
            {EnumContextMenu.CMDS, "ID_CUI3532"},
            {EnumContextMenu.DIALOGS, "ID_CUI3533"},
            {EnumContextMenu.NULL, "ID_CUI3596"}, //新增 无响应
            {EnumContextMenu.CREATELISTTOOLTIP, "ID_CUI3589"}, //新增 列表提示
            {EnumContextMenu.CREATEGALLERY, "ID_CUI3586"},
            {EnumContextMenu.CREATECHECKBOX, "ID_CUI3452"},
            {EnumContextMenu.CREATELISTCHECKBOX, "ID_CUI3495"},
            {EnumContextMenu.CREATEOWNERDRAW, "ID_CUI3425"},
            {EnumContextMenu.CREATERADIOBOX, "ID_CUI3010"},
            { EnumContextMenu.CREATEEXPANDBUTTON, "ID_CUI3418"},
			{EnumContextMenu.CREATEGROUPSLIST,"ID_CUI3810"},//支持信息
            {EnumContextMenu.CUI_CMD_RESTORE_CUIX, "ID_CUI3525"},
            {EnumContextMenu.CUI_CMD_RESET_CUIX, "ID_CUI3526"},
            {EnumContextMenu.CUI_CMD_UNLOAD_PARTIAL_CUIX, "ID_CUI3535"},
            {EnumContextMenu.CUI_CMD_NEW_MENU_MACRO_MENU, "ID_CUI3452"},
            {EnumContextMenu.CUI_CMD_RENAME, "ID_CUI3403"},
            {EnumContextMenu.CUI_CMD_COPY, "ID_CUI3110"},
            {EnumContextMenu.CUI_CMD_DUPLICATE_MENU_MACRO_MENU, "ID_CUI3410"},
            {EnumContextMenu.CUI_CMD_DELETE, "ID_CUI3404"},
            {EnumContextMenu.CUI_CMD_PASTE, "ID_CUI3539"},
            {EnumContextMenu.CUI_CMD_LOAD_PARTIAL_CUIX, "ID_CUI3530"},
            {EnumContextMenu.CUI_CMD_SAVEAS_PARTIAL_CUIX, "ID_CUI3524"},
            {EnumContextMenu.CUI_CMD_NULL, "ID_CUI3596"},
            {EnumContextMenu.CUI_CMD_WORKSPACE_DEFINE, "ID_CUI3811"},
            {EnumContextMenu.CUI_CMD_QUIT_WORKSPACE_DEFINE, "ID_CUI3812"},
            {EnumContextMenu.CUI_CMD_WORKSPACE_DELETE, "ID_CUI3813"},
            {EnumContextMenu.CUI_CMD_RIBBONTAB_SELECTORS, "ID_CUI3814"},
            {EnumContextMenu.CUI_CMD_APPEARANCE, "ID_CUI3815"},
        };

        /// <summary>
        /// 通过对象得到Cui文件名称
        /// </summary>
        /// <param name="cuiObj"></param>
        /// <returns></returns>
        public static string GetCuiFileNameByObj(CuiObject cuiObj)
        {
            // Returns null instead of throwing when there is no object or it belongs to no
            // database.
            if ((cuiObj == null) || (cuiObj.Database == null))
            {
                return null;
            }

            string cuiFilePathName = cuiObj.Database.CuixFilePathName;
            // A path that is empty, missing on disk or unreadable (File.Exists is false there as
            // well) also yields null. Otherwise, for example, "custom.cuix" comes back as
            // "custom".
            if ((string.IsNullOrEmpty(cuiFilePathName))
                || (!System.IO.File.Exists(cuiFilePathName)))
            {
                return null;
            }

            return System.IO.Path.GetFileNameWithoutExtension(cuiFilePathName);
        }

        /// <summary>
        /// 通过对象得到文件全名
        /// </summary>
        /// <param name="cuiObj"></param>
        /// <returns></returns>
        public static string GetCuiFileFullPathNameByObj(CuiObject cuiObj)
        {
            // Has the same null guards as GetCuiFileNameByObj, but the path itself is never
            // checked.
            if ((cuiObj == null) || (cuiObj.Database == null))
            {
                return null;
            }
            // This may be an empty string or point to a file that no longer exists, so callers
            // must check it themselves.
            return cuiObj.Database.CuixFilePathName;

        }

        /// <summary>
        /// A WPF MenuItem that takes part in the editor's message traffic through IZwWpfMsg.
        /// </summary>
        public class ZwMenuItem : MenuItem, IZwWpfMsg
        {
            #region IZwWpfMsg Members

            public void SendMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
            {
                // Holds nothing locally and forwards to the single message center kept in
                // ZwWpfHelp.m_MsgCenter.
                ZwWpfHelp.m_MsgCenter.SendMessage(sender, oTarget, nId, wParam, lParam);
            }

            public void PostMessage(object sender, object oTarget, MsgType nId, object wParam, object lParam)
            {
                ZwWpfHelp.m_MsgCenter.PostMessage(sender, oTarget, nId, wParam, lParam);
            }

            public void OnMessage(MsgType nId, Object wParam, Object lParam)
            {
                // Every id falls to the default branch, so a received message changes nothing on
                // this item.
                switch (nId)
                {
                    default:
                        break;
                }
            }
            #endregion
        }
    }
}
