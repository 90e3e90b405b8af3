/*
 * Search box for the customization tree: each Find moves the text to the top of the combo's
 * history and broadcasts UITREE_SEARCH with the text and a flag that is true when the text differs
 * from the previous search. The history sits in a static list, so StoreSearchRecords and
 * RestoreSearchRecords carry it from one instance to the next.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// CuiSearch.xaml 的交互逻辑
    /// 
    /// 查找定制树节点：新的文字从选中节点开始查找，相同文字查找下一个；最近的查找记录在两次打开之间保留
    /// </summary>
    public partial class CuiSearch : UserControl
    {
        public delegate void CuiSearchCancelHandle(object sender, ZwWpfEventArgs e);
        public event CuiSearchCancelHandle CuiSearchCancelEvent;

        private static List<string> gSearchRecords = new List<string>();
        private string mLastSearch;

        public CuiSearch()
        {
            InitializeComponent();
            BtnFind.Content = CuiResourceUtil.GetString("ID_RB3453");
            BtnCancel.Content = CuiResourceUtil.GetString("ID_CUI3173");
        }

        /// <summary>
        /// 开始新的查找（nIndex：查找的文件序号，-1为全部）
        /// </summary>
        public void Init(int nIndex)
        {
            mLastSearch = null;
        }

        public void StoreSearchRecords()
        {
            gSearchRecords.Clear();
            foreach (object item in CmbSearch.Items)
            {
                gSearchRecords.Add(item as string);
            }
        }

        public void RestoreSearchRecords()
        {
            CmbSearch.Items.Clear();
            foreach (string item in gSearchRecords)
            {
                CmbSearch.Items.Add(item);
            }
        }

        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            string strSearch = CmbSearch.Text;
            if (string.IsNullOrEmpty(strSearch))
                return;

            // Example: Find on "LINE" twice sends true, then false; switching to "ARC" sends true
            // again, and Init resets the last text so the next Find counts as new.
            bool bNewSearch = strSearch != mLastSearch;
            mLastSearch = strSearch;
            // Removing before inserting moves a repeated text to the top instead of listing it
            // twice.
            CmbSearch.Items.Remove(strSearch);
            CmbSearch.Items.Insert(0, strSearch);
            CmbSearch.Text = strSearch;
            ZwWpfHelp.m_MsgCenter.SendMessage(this, null, MsgType.UITREE_SEARCH, strSearch, bNewSearch);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (CuiSearchCancelEvent != null)
                CuiSearchCancelEvent(this, new ZwWpfEventArgs(null));
        }
    }
}
