/*
 * Checks that Manager.LoadCuix loads a main file and then each partial file it lists, and that it
 * returns false for a nonexistent path or a malformed file. Names carry a GUID, and the class
 * joins the "Manager" collection with TreeCommandTests, so xUnit does not run them in parallel
 * against the object from GetManager.
 */
using System.IO;
using Xunit;
using ZcUd;

namespace SollaTro.Tests
{
    [Collection("Manager")]
    public class ManagerTests
    {
        [Fact]
        public void LoadsTheMainFileThenItsPartialFiles()
        {
            using (TempFolder folder = new TempFolder())
            {
                string name = "main" + System.Guid.NewGuid().ToString("N");
                // The partial file is written first. The main file lists it by bare file name, and
                // the later assertion expects that name to resolve inside the main file's folder.
                Database part = new Database(null);
                part.buildDefaultData();
                part.write(folder.File(name + "part.cuix"));
                Database main = new Database(null);
                main.buildDefaultData();
                main.PartialFiles.Add(name + "part.cuix");
                main.write(folder.File(name + ".cuix"));

                Manager manager = Manager.GetManager();
                Assert.False(manager.LoadCuix(folder.File("missing.cuix")));
                // A small hand-written file that LoadCuix is expected to reject.
                File.WriteAllText(folder.File("leaf.cuix"), "<CuiFile><MenuMacro><MenuMacro /></MenuMacro></CuiFile>");
                Assert.False(manager.LoadCuix(folder.File("leaf.cuix")));
                Assert.True(manager.LoadCuix(folder.File(name + ".cuix")));
                try
                {
                    // The main database comes first and is not partial; the partial one follows
                    // with its full path.
                    Assert.Equal(2, manager.CuixDatabases.Count);
                    Assert.False(manager.CuixDatabases[0].IsPartial);
                    Assert.True(manager.CuixDatabases[1].IsPartial);
                    Assert.Equal(folder.File(name + "part.cuix"), manager.CuixDatabases[1].CuixFilePathName);
                }
                finally
                {
                    // Loading leaves files named after each cuix under UserDataCachePath; the
                    // finally removes them even when an assertion fails.
                    File.Delete(manager.UserDataCachePath + name + ".cuix");
                    File.Delete(manager.UserDataCachePath + name + "part.cuix");
                }
            }
        }
    }
}
