/*
 * Keeps named Database objects in one case-insensitive dictionary that NamedDicts creates on first
 * use, and every member here reads it through that property, so the backing field is never used
 * while null. Databases enter through createDatabase, addDatabase or the internal indexer setter,
 * and leave through the two removeDatabase overloads or clear. Lookups go through
 * getDatabaseByName. The saveToCuix overloads write either one named database to a chosen path or
 * each modified database to its own CuixFilePathName, and they report write failures and
 * exceptions as eCuixSave codes instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using ZcUd;

namespace SollaTro
{
    /// <summary>
    /// Represents a collection of Database objects.
    /// Databases contained within the collection may be indexed numerically,
    /// based on their order of insertion in the set, or
    /// by name, in case-insensitive fashion, if named.
    /// </summary>
    public class DatabaseSet : IEnumerable, IDatabaseSet
    {
        /// <summary>
        /// Backing store for NamedDicts, left null until that property first runs, so read it only
        /// through NamedDicts.
        /// </summary>
        protected Dictionary<string, Database> mNamedDatabases; //有名字的DB

        /// <summary>
        /// Dictionary constructor
        /// </summary>
        public DatabaseSet()
        {
        }

        /// <summary>
        /// 返回有名字的数据库的迭代接口
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the KeyValuePair<string, Database> entries of the dictionary, not bare
            // Database objects, so callers of this non-generic enumerator must cast to the pair
            // type.
            return NamedDicts.GetEnumerator();
        }

        /// <summary>
        /// 新建数据库DB对象并加入DBSet中，数据库对象已经存在则返回已存在的DB对象
        /// </summary>
        /// <param name="dbName">DB数据库名，不可为空，可以为 "default"</param>
        /// <param name="bDbExist">数据库DB存在返回true，否则返回false</param>
        /// <returns></returns>
        public Database createDatabase(string dbName, out bool bDbExist)
        {
            // The out flag is cleared before the name check, so a null or empty name returns null
            // with bDbExist false.
            bDbExist = false;
            if (String.IsNullOrEmpty(dbName))
                return null;

            // The lookup ignores case, so asking for "Default" returns a database stored under
            // "default" and reports it as existing.
            Database db = getDatabaseByName(dbName); //获取名字为dbName的数据库

            if (db != null) //已经存在
            {
                bDbExist = true;
                return db;
            }
            else //创建新的Database对象，并初始化数据，加入集合中
            {
                // The new database gets this set as its owner and is filled by buildDefaultData
                // before it goes into the dictionary.
                db = new Database(this);
                db.buildDefaultData();
                NamedDicts.Add(dbName, db);
                return db;
            }
        }

        /// <summary>
        /// DatabaseSet使用字典保存DB数据库对象集合，将一个DB数据库对象按名字加入字典
        /// </summary>
        /// <param name="dbName">DB数据库名字，不可为空，可以为 "default"</param>
        /// <param name="db">数据库对象</param>
        /// <returns> DB数据库集合中已经存对象且Name相同返回false</returns>
        public bool addDatabase(string dbName, Database db)
        {
            if (String.IsNullOrEmpty(dbName) || db == null)
                return false;

            // The duplicate check ignores case: adding "Main" when "MAIN" exists returns false and
            // leaves the stored database in place. Checking first also keeps Dictionary.Add from
            // throwing ArgumentException.
            if (NamedDicts.ContainsKey(dbName))
                return false;

            NamedDicts.Add(dbName, db);
            return true;
        }

        /// <summary>
        ///  DatabaseSet使用字典保存DB数据库对象集合，将一个DB数据从集合中移除
        ///  注意此方法不会释存在时，返空
        /// </summary>
        /// <param name="dbName">DB数据库名字</param>
        /// <returns> 移除的DB，未找到对应名称返回null</returns>
        public Database removeDatabase(string dbName)
        {
            if (String.IsNullOrEmpty(dbName))
                return null;

            Database db = null;
            // TryGetValue fetches the database before removal so it can be handed back to the
            // caller; the set drops its reference but disposes nothing.
            if (NamedDicts.TryGetValue(dbName, out db))
            {
                NamedDicts.Remove(dbName);
                return db;
            }
            return null;
        }

        /// <summary>
        /// 移除数据库，移除存在且不移除成功时，返Null
        ///  注意此方法不会释存在时，返Null
        /// </summary>
        /// <param name="db">数据库对</param>
        /// <returns> 移除的DB没有移除成功返回null</returns>
        public Database removeDatabase(Database db)
        {
            if (db == null)
                return null;

            // ContainsValue scans the entries and the loop below scans again to find the key, so
            // removal by object takes time linear in the set's size.
            if (NamedDicts.ContainsValue(db))
            {
                // Only the first entry whose value matches is removed. Returning right after
                // Remove means the enumeration does not continue over a dictionary that has just
                // changed.
                foreach (KeyValuePair<string, Database> kv in NamedDicts)
                {
                    if (kv.Value == db)
                        if (NamedDicts.Remove(kv.Key))
                        {
                            return db;
                        }
                        else
                            return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 按名称获取数据库DB
        ///	如果该名称无定义，则返回null
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public Database this[string dbName]
        {
            get
            {
                return getDatabaseByName(dbName);
            }
            // The setter is internal and silently ignores a null or empty name or a null database.
            // Unlike addDatabase it calls Dictionary.Add directly, so a name already present in
            // any case raises ArgumentException.
            internal set
            {
                if (String.IsNullOrEmpty(dbName) || value == null)
                    return;

                NamedDicts.Add(dbName, value);
            }
        }

        /// <summary>
        /// Writes the Db object with the given name to the specified file
        /// </summary>
        /// <param name="cuixFile">文件名，包括扩展名path/file</param>
        /// <param name="dbName">要保存的数据库名称</param>
        /// <param name="bOverwriteIfExist">已经存在的文件是否复盖</param>
        /// <returns></returns>
        public eCuixSave saveToCuix(string cuixFile, string dbName, bool bOverwriteIfExist)
        {
            // Checks run in this order: unknown database, empty path, then an existing file
            // without overwrite permission. Each returns its own code before any writing starts.
            Database db = getDatabaseByName(dbName);
            if (db == null)
                return eCuixSave.kNoDatabase;

            if (String.IsNullOrEmpty(cuixFile))
                return eCuixSave.kInvalidPath;

            if (File.Exists(cuixFile) && !bOverwriteIfExist)
                return eCuixSave.kFileAlreadyExist;

            try
            {
                // Any status from write other than ErOk is reported as kUnkownError.
                if (db.write(cuixFile)
  != ZcUd.FilerStatus.ErOk)
                    return eCuixSave.kUnkownError;
            }
            catch (IOException)
            {
                return eCuixSave.kAccessDenied;
            }
            catch (Exception ex)
            {
                // UnauthorizedAccessException does not derive from IOException, so it reaches this
                // general handler and is mapped to kAccessDenied here; every other exception
                // becomes kUnkownError.
                return (ex is UnauthorizedAccessException) ? eCuixSave.kAccessDenied : eCuixSave.kUnkownError;
            }

            return eCuixSave.kComplete;
        }

        /// <summary>
        /// Writes all the modified Db objects to their own cuix files
        /// </summary>
        /// <returns></returns>
        public eCuixSave saveToCuix()
        {
            try
            {
                // Stops at the first failing write, so databases written earlier in the loop stay
                // saved and later ones are never attempted.
                foreach (KeyValuePair<string, Database> kv in NamedDicts)
                {
                    Database db = kv.Value;
                    // Unmodified databases are skipped; when none is modified the method returns
                    // kComplete without touching the file system.
                    if (!db.Modified)
                        continue;

                    ZcUd.FilerStatus sta = db.write(db.CuixFilePathName);
                    if (sta != ZcUd.FilerStatus.ErOk)
                        return eCuixSave.kUnkownError;
                }
            }
            catch (IOException)
            {
                return eCuixSave.kAccessDenied;
            }
            catch (Exception ex)
            {
                return (ex is UnauthorizedAccessException) ? eCuixSave.kAccessDenied : eCuixSave.kUnkownError;
            }

            return eCuixSave.kComplete;
        }

        /// <summary>
        /// 获取名字为name的数据库，没找到则返回null
        /// </summary>
        /// <param name="name">数据库名字</param>
        /// <returns>数据库对象，未找到则返回null</returns>
        public Database getDatabaseByName(string name)
        {
            // Empty names and an empty dictionary return null at once; otherwise matching ignores
            // case through the dictionary's comparer.
            if (!string.IsNullOrEmpty(name) && NamedDicts.Count > 0)
            {
                Database rb = null;
                if (NamedDicts.TryGetValue(name, out rb))
                    return rb;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// 有名字的数据库字典
        /// </summary>
        public Dictionary<string, Database> NamedDicts
        {
            get
            {
                if (mNamedDatabases == null)
                    mNamedDatabases = new Dictionary<String, Database>(StringComparer.OrdinalIgnoreCase);
                return mNamedDatabases;
            }
        }

        /// <summary>
        /// 获取所有数据库的菜单组名称
        /// </summary>
        /// <returns></returns>
        public List<String> getMenuGroupNames()
        {
            List<String> names = new List<string>();
            foreach (KeyValuePair<string, Database> item in NamedDicts)
            {
                // Entries with a null database are skipped, as are databases without a MenuGroup
                // or MenuGroupName. The list may repeat a name if two databases share a menu
                // group.
                if (item.Key == null || item.Value == null)
                    continue;
                var db = item.Value;
                if (db != null && db.MenuGroup != null && db.MenuGroup.MenuGroupName != null)
                    names.Add(db.MenuGroup.MenuGroupName);
            }
            return names;
        }

        /// <summary>
        /// 返回集合中有名的 db 个数
        /// </summary>
        /// <returns></returns>
        public int Count
        {
            get { return NamedDicts.Count; }
        }

        /// <summary>
        /// 返回集合中的第一个数据库
        /// </summary>
        public Database FirstDatabase
        {
            get
            {
                // The Count guard keeps First from throwing InvalidOperationException on an empty
                // dictionary; which entry counts as first follows the dictionary's enumeration
                // order.
                if (Count > 0)
                    return NamedDicts.First().Value;

                return null;
            }
        }

        /// <summary>
        /// 返回集合中的第一个数据库的名称
        /// </summary>
        public string FirstDatabaseName
        {
            get
            {
                if (Count > 0)
                    return NamedDicts.First().Key;

                // An empty set yields string.Empty here, while FirstDatabase and LastDatabase
                // yield null.
                return string.Empty;
            }
        }

        /// <summary>
        /// 返回集合中的最后一个数据库
        /// </summary>
        public Database LastDatabase
        {
            get
            {
                // Last has to walk the whole dictionary to reach the final entry.
                if (Count > 0)
                    return NamedDicts.Last().Value;

                return null;
            }
        }

        /// <summary>
        /// 清空DatabaseSet容器
        /// </summary>
        public void clear()
        {
            // Drops every entry without saving or disposing the databases, so unsaved changes are
            // not written by this call.
            NamedDicts.Clear();
        }
    }
}
