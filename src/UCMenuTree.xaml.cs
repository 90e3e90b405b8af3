/*
 * Shows one tree root per database in the DatabaseSet, together with a file combo whose first
 * entry (index -1) means all files and whose later entries carry each root's position. Picking an
 * entry collapses every other root, and Find opens a search for that index. The combo indexes must
 * match the root order, so FillFiles runs again after Init, AddRoot and RemoveRoot.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using ZcUd;

namespace SollaTro
{
    /// <summary>
    /// UCMenuTree.xaml 的交互逻辑
    /// 
    /// 文件选择框（全部文件或某个文件）、查找按钮及定制树，每个文件一个根节点
    /// </summary>
    public partial class UCMenuTree : UserControlBase
    {
        public UCMenuTree()
        {
            InitializeComponent();
            BtnFind.Content = CuiResourceUtil.GetString("ID_RB3453");
        }

        public void Init(DatabaseSet dbSet)
        {
            treeView.Items.Clear();
            foreach (KeyValuePair<string, Database> kv in dbSet.NamedDicts)
            {
                // Each root is given the database's MenuGroup, and its subtree is built from that
                // group; the order follows the enumeration of NamedDicts.
                treeView.Items.Add(new ZwTreeViewItem(kv.Value.MenuGroup));
            }
            FillFiles();
        }

        public void AddRoot(Database db)
        {
            ZwTreeViewItem root = new ZwTreeViewItem(db.MenuGroup);
            treeView.Items.Add(root);
            FillFiles();
            // The new root is selected and scrolled into view.
            root.IsSelected = true;
            root.BringIntoView();
        }

        public void RemoveRoot(ZwTreeViewItem root)
        {
            treeView.Items.Remove(root);
            FillFiles();
        }

        /// <summary>
        /// 文件列表：全部文件，然后每个文件（序号、文件名、菜单组）
        /// </summary>
        private void FillFiles()
        {
            CmbFiles.Items.Clear();
            CmbFiles.Items.Add(new CuiFileInfoCls(-1, CuiResourceUtil.GetString("ID_CUI3816"), null));
            for (int i = 0; i < treeView.Items.Count; i++)
            {
                // A root's Tag is its MenuGroup, and the file's database is reached through that
                // group.
                Database db = ((treeView.Items[i] as ZwTreeViewItem).Tag as CuiObject).Database;
                CmbFiles.Items.Add(new CuiFileInfoCls(i, Path.GetFileName(db.CuixFilePathName), db.MenuGroupName));
            }
            // After every rebuild the combo goes back to all files.
            CmbFiles.SelectedIndex = 0;
        }

        private int SelectedFileIndex
        {
            get
            {
                CuiFileInfoCls info = CmbFiles.SelectedItem as CuiFileInfoCls;
                // Returns -1 both for the all-files entry and when nothing is selected.
                return info == null ? -1 : info.nIndex;
            }
        }

        private void CmbFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int i = 0; i < treeView.Items.Count; i++)
            {
                (treeView.Items[i] as ZwTreeViewItem).Visibility = (SelectedFileIndex < 0 || SelectedFileIndex == i) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void BtnFind_Click(object sender, RoutedEventArgs e)
        {
            ZwFrmSearch frmSearch = new ZwFrmSearch();
            frmSearch.SetSource(SelectedFileIndex);
            frmSearch.ShowDialog();
        }

        public void updateStyle()
        {
            treeView.updateStyle();
        }

        public void UnInit()
        {
            treeView.UnInit();
        }
    }
}
