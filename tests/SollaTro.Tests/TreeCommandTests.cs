/*
 * Checks the menu commands of the CUI tree: each command's Header must equal a given resource key.
 * Restore is expected to be disabled until saving over a file has kept the previous version as a
 * .bak.cuix. Reset is expected to be disabled until the Manager has loaded the file. The class is
 * in the "Manager" collection, so it never runs in parallel with ManagerTests.
 */
using System.IO;
using Xunit;
using ZcUd;

namespace SollaTro.Tests
{
    [Collection("Manager")]
    public class TreeCommandTests
    {
        public TreeCommandTests()
        {
            // Runs before every test, so each test sees the English resources when reading Header.
            new CuiResourceUtil("en");
        }

        /// <summary>
        /// Builds a database in a fresh set and writes it as &lt;name&gt;.cuix in the folder, so
        /// the commands have a real file to inspect.
        /// </summary>
        private static Database SavedDatabase(TempFolder folder, string name)
        {
            DatabaseSet set = new DatabaseSet();
            bool exists;
            Database db = set.createDatabase(name, out exists);
            db.CuixFilePathName = folder.File(name + ".cuix");
            db.write(db.CuixFilePathName);
            return db;
        }

        [Fact]
        public void EveryCommandFindsItsHeaderString()
        {
            using (TempFolder folder = new TempFolder())
            {
                CuiObject root = SavedDatabase(folder, "main").MenuGroup;
                // Commands and headers are paired by index. The two copy commands share one key,
                // and the last three take the root object in their constructor.
                CuiObjectMenuCommand[] commands =
                {
                    new CuiObjectRenameMenuCommand(), new CuiObjectCopyMenuCommand(), new CuiObjectDuplicateMenuCommand(),
                    new CuiObjectPasteMenuCommand(), new CuiObjectWorkspaceDefineMenuCommand(), new CuiObjectQuitWSDefineMenuCommand(),
                    new CuiObjectRibbonTabSelectorsMenuCommand(), new LoadPartialCUIXMenuCmd(), new SaveAsPartialCUIXMenuCmd(),
                    new CuiObjectDeleteFromWorkspaceMenuCommand(), new CmdCopyMenuCommand(),
                    new RestoreCUIXMenuCmd(root), new ResetCUIXMenuCmd(root), new UnLoadPartialCUIXMenuCmd(root)
                };
                string[] headers =
                {
                    "ID_CUI3403", "ID_CUI3110", "ID_CUI3410", "ID_CUI3539", "ID_CUI3811", "ID_CUI3812", "ID_CUI3814",
                    "ID_CUI3530", "ID_CUI3524", "ID_CUI3813", "ID_CUI3110", "ID_CUI3525", "ID_CUI3526", "ID_CUI3535"
                };
                for (int i = 0; i < commands.Length; i++)
                    Assert.Equal(headers[i], commands[i].Header);
            }
        }

        [Fact]
        public void SavingOverTheFileEnablesRestoreOfTheVersionBefore()
        {
            using (TempFolder folder = new TempFolder())
            {
                Database db = SavedDatabase(folder, "main");
                // Right after the first write there is no backup yet, so Restore is disabled.
                Assert.True(new RestoreCUIXMenuCmd(db.MenuGroup).IsDisable);

                db.MenuGroup.PropName = "CHANGED";
                db.Modified = true;
                // DatabaseSetContext is cast back to the set that created db. Saving over
                // main.cuix keeps the previous content in main.bak.cuix, which still has the
                // default name CUSTOM.
                Assert.Equal(eCuixSave.kComplete, ((DatabaseSet)db.DatabaseSetContext).saveToCuix());
                Assert.False(new RestoreCUIXMenuCmd(db.MenuGroup).IsDisable);

                Database before = new Database(null);
                Assert.Equal(FilerStatus.ErOk, before.read(folder.File("main.bak.cuix")));
                Assert.Equal("CUSTOM", before.MenuGroupName);
            }
        }

        [Fact]
        public void ResetIsEnabledOnceTheManagerKeepsTheOriginal()
        {
            using (TempFolder folder = new TempFolder())
            {
                string name = "reset" + System.Guid.NewGuid().ToString("N");
                Database db = SavedDatabase(folder, name);
                // Before the Manager has loaded the file, Reset is disabled.
                Assert.True(new ResetCUIXMenuCmd(db.MenuGroup).IsDisable);

                Manager manager = Manager.GetManager();
                Assert.True(manager.LoadCuix(db.CuixFilePathName));
                try
                {
                    // Reads index 0, so it relies on this file being the first entry in
                    // CuixDatabases.
                    Assert.Equal(db.CuixFilePathName, manager.CuixDatabases[0].CuixFilePathName);
                    Assert.False(new ResetCUIXMenuCmd(db.MenuGroup).IsDisable);
                }
                finally
                {
                    // Deletes the file that loading left under UserDataCachePath, even if an
                    // assertion failed.
                    File.Delete(manager.UserDataCachePath + name + ".cuix");
                }
            }
        }
    }
}
