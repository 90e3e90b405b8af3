/*
 * Keeps one shared Manager, reached through GetManager, together with the files it has loaded, in
 * order. LoadCuix reads the main file, then each partial file it lists, resolved against the main
 * file's folder. After each load it copies every loaded file into a per-user cache folder unless a
 * file of that name is already there. Reload repeats LoadCuix on the first file's path.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ZcUd;
using ZwRibbonBase;

namespace SollaTro
{
    /// <summary>
    /// 当前加载的界面定制文件管理器
    /// 
    /// The program's link to the customization that the host has loaded: the main CUIX file first,
    /// then its partial files. The editor edits fresh copies of them and asks it to reload them
    /// once they are written.
    /// </summary>
    public class Manager
    {
        protected static Manager gManager;

        public static Manager GetManager()
        {
            if (Manager.gManager == null)
                Manager.gManager = new Manager();

            return Manager.gManager;
        }

        protected List<Database> mCuixDatabases = new List<Database>();

        /// <summary>
        /// 已加载的CUIX文件，主文件在前，其后为其部分文件
        /// </summary>
        public List<Database> CuixDatabases
        {
            get { return mCuixDatabases; }
        }

        public string ProductLocaleIdString
        {
            get { return CultureInfo.CurrentUICulture.Name; }
        }

        /// <summary>
        /// 保存每个CUIX文件原始副本的目录（重置时读取），以分隔符结尾
        /// </summary>
        public string UserDataCachePath
        {
            get
            {
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SollaTro", "CuiCache")
                    + Path.DirectorySeparatorChar;
            }
        }

        public System.Drawing.Color RibbonListCtrlBkgColor { get { return ZwWpfHelp.mRibbonMenuBkgColor; } }
        public System.Drawing.Color RibbonListCtrlForgColor { get { return ZwWpfHelp.mRibbonMenuForgColor; } }
        public System.Drawing.Color RibbonButtonBorderBkgColor { get { return ZwWpfHelp.mRibbonMenuBorderBkgColor; } }

        /// <summary>
        /// 加载主CUIX文件及其部分文件；每个文件首次加载时在UserDataCachePath中保存原始副本
        /// </summary>
        public bool LoadCuix(string strMainFile)
        {
            Database main = new Database(null);
            // If the main file cannot be read, false is returned and the previously loaded list
            // stays as it was.
            if (main.read(strMainFile) != FilerStatus.ErOk)
                return false;

            mCuixDatabases.Clear();
            mCuixDatabases.Add(main);
            foreach (string strPartial in main.PartialFiles)
            {
                Database db = new Database(null);
                // A partial file that fails to read is skipped and does not fail the load.
                if (db.read(Path.Combine(Path.GetDirectoryName(strMainFile), strPartial)) == FilerStatus.ErOk)
                {
                    db.IsPartial = true;
                    mCuixDatabases.Add(db);
                }
            }

            // The trailing separator of UserDataCachePath lets file names be appended directly. An
            // existing copy is never overwritten, so the cache keeps the first version seen, and
            // same-named files from different folders share one entry.
            Directory.CreateDirectory(UserDataCachePath);
            foreach (Database db in mCuixDatabases)
            {
                string strOriginal = UserDataCachePath + Path.GetFileName(db.CuixFilePathName);
                if (!File.Exists(strOriginal))
                    File.Copy(db.CuixFilePathName, strOriginal);
            }
            return true;
        }

        /// <summary>
        /// 重新加载已写入的文件
        /// </summary>
        public bool Reload()
        {
            // False when nothing is loaded; otherwise rereading the main file also picks up
            // changes to its list of partial files.
            return mCuixDatabases.Count > 0 && LoadCuix(mCuixDatabases[0].CuixFilePathName);
        }
    }
}
