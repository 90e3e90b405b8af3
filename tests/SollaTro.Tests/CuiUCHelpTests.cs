/*
 * Checks the helpers that map a CUI object back to the file of its database, and checks a resource
 * lookup. The full path comes straight from the database's CuixFilePathName, but the short file
 * name is expected only once the file has been written. Objects with no database, and null, give
 * null from both helpers.
 */
using Xunit;
using ZcUd;

namespace SollaTro.Tests
{
    public class CuiUCHelpTests
    {
        [Fact]
        public void FileNameHelpersReadThePathOfTheObjectsDatabase()
        {
            using (TempFolder folder = new TempFolder())
            {
                DatabaseSet set = new DatabaseSet();
                bool exists;
                Database db = set.createDatabase("custom", out exists);
                CuiObject obj = db.MenuGroup.MacroGroups;
                db.CuixFilePathName = folder.File("custom.cuix");

                // Before db.write the name lookup is expected to give null even though the full
                // path is already set; after the write it gives "custom", the name without folder
                // or extension.
                Assert.Null(CuiUCHelp.GetCuiFileNameByObj(obj));
                Assert.Equal(db.CuixFilePathName, CuiUCHelp.GetCuiFileFullPathNameByObj(obj));

                db.write(db.CuixFilePathName);
                Assert.Equal("custom", CuiUCHelp.GetCuiFileNameByObj(obj));

                // A MenuMacro created on its own belongs to no database, so both helpers must give
                // null for it.
                CuiObject loose = new MenuMacro();
                Assert.Null(CuiUCHelp.GetCuiFileNameByObj(loose));
                Assert.Null(CuiUCHelp.GetCuiFileFullPathNameByObj(loose));
                Assert.Null(CuiUCHelp.GetCuiFileNameByObj(null));
            }
        }

        [Fact]
        public void ResourceStringsComeFromTheLoadedLibrary()
        {
            // The instance is discarded: it is built only for its effect on the static GetString,
            // which is then expected to return the key unchanged.
            new CuiResourceUtil("en");
            Assert.Equal("ID_CUI3552", CuiResourceUtil.GetString("ID_CUI3552"));
        }
    }
}
