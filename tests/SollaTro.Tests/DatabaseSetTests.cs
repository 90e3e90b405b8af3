/*
 * Exercises DatabaseSet as a collection of Database objects keyed by a name that compares
 * case-insensitively, refusing empty names and null databases and removing by name or by instance.
 * The save tests cover the result codes of saveToCuix, both for one named database written to a
 * given file and for the whole set. When the whole set is saved, a database is written to its own
 * CuixFilePathName only if it is flagged Modified, and the flag is cleared afterwards. The last
 * test covers the first and last accessors and which menu group names are listed.
 */
using System.IO;
using Xunit;
using ZcUd;

namespace SollaTro.Tests
{
    public class DatabaseSetTests
    {
        [Fact]
        public void CreateDatabaseMakesOneDefaultDatabasePerName()
        {
            DatabaseSet set = new DatabaseSet();
            bool exists;

            // A new database starts with default data whose menu group is named CUSTOM, whatever
            // key it was created under.
            Database db = set.createDatabase("Main", out exists);
            Assert.False(exists);
            Assert.Equal("CUSTOM", db.MenuGroupName);

            // "MAIN" matches the existing "Main", so the same instance comes back with exists set
            // true and no second entry is made.
            Assert.Same(db, set.createDatabase("MAIN", out exists));
            Assert.True(exists);
            // An empty name gives null and adds nothing, which is why Count is still 1.
            Assert.Null(set.createDatabase("", out exists));
            Assert.Equal(1, set.Count);
        }

        [Fact]
        public void AddRefusesATakenNameAndNoDatabase()
        {
            DatabaseSet set = new DatabaseSet();
            Assert.True(set.addDatabase("a", new Database(set)));
            // "A" collides with "a" regardless of case, and a null database is refused even under
            // the free name "b".
            Assert.False(set.addDatabase("A", new Database(set)));
            Assert.False(set.addDatabase("b", null));
            Assert.Equal(1, set.Count);
        }

        [Fact]
        public void RemoveByNameAndByObject()
        {
            DatabaseSet set = new DatabaseSet();
            bool exists;
            Database a = set.createDatabase("a", out exists);
            Database b = set.createDatabase("b", out exists);

            Assert.Same(a, set.removeDatabase("A"));
            // Removing "A" also removed "a", so a second removal finds nothing; removing a
            // database that was never added also gives null.
            Assert.Null(set.removeDatabase("a"));
            Assert.Null(set.removeDatabase(new Database(set)));
            Assert.Same(b, set.removeDatabase(b));
            Assert.Equal(0, set.Count);
        }

        [Fact]
        public void SaveToFileChecksDatabasePathAndOverwrite()
        {
            using (TempFolder folder = new TempFolder())
            {
                DatabaseSet set = new DatabaseSet();
                bool exists;
                set.createDatabase("main", out exists).MenuGroup.PropName = "SAVED";
                string file = folder.File("main.cuix");

                // The codes are expected as follows: an unknown database name gives kNoDatabase,
                // and an empty path gives kInvalidPath.
                Assert.Equal(eCuixSave.kNoDatabase, set.saveToCuix(file, "other", true));
                Assert.Equal(eCuixSave.kInvalidPath, set.saveToCuix("", "main", true));
                Assert.Equal(eCuixSave.kComplete, set.saveToCuix(file, "main", false));
                // With overwrite false, a second save to the same file gives kFileAlreadyExist;
                // passing true writes over it.
                Assert.Equal(eCuixSave.kFileAlreadyExist, set.saveToCuix(file, "main", false));
                Assert.Equal(eCuixSave.kComplete, set.saveToCuix(file, "main", true));
                // A path inside a folder that does not exist gives kAccessDenied.
                Assert.Equal(eCuixSave.kAccessDenied, set.saveToCuix(folder.File("missing/main.cuix"), "main", true));

                // Reading the file into a fresh database shows that the menu group name set before
                // saving was written.
                Database back = new Database(set);
                Assert.Equal(FilerStatus.ErOk, back.read(file));
                Assert.Equal("SAVED", back.MenuGroupName);
            }
        }

        [Fact]
        public void SaveWritesOnlyModifiedDatabasesToTheirOwnFiles()
        {
            using (TempFolder folder = new TempFolder())
            {
                DatabaseSet set = new DatabaseSet();
                bool exists;
                Database changed = set.createDatabase("changed", out exists);
                changed.CuixFilePathName = folder.File("changed.cuix");
                // Only this database is flagged, so the argument-less save writes it, clears its
                // flag and never creates unchanged.cuix.
                changed.Modified = true;
                Database unchanged = set.createDatabase("unchanged", out exists);
                unchanged.CuixFilePathName = folder.File("unchanged.cuix");

                Assert.Equal(eCuixSave.kComplete, set.saveToCuix());
                Assert.True(File.Exists(changed.CuixFilePathName));
                Assert.False(changed.Modified);
                Assert.False(File.Exists(unchanged.CuixFilePathName));

                unchanged.Modified = true;
                // Once flagged, unchanged must be written too. Its path in a nonexistent folder
                // makes the whole save report kAccessDenied, and a null path gives kUnkownError.
                unchanged.CuixFilePathName = folder.File("missing/unchanged.cuix");
                Assert.Equal(eCuixSave.kAccessDenied, set.saveToCuix());

                unchanged.CuixFilePathName = null;
                Assert.Equal(eCuixSave.kUnkownError, set.saveToCuix());
            }
        }

        [Fact]
        public void MenuGroupNamesFirstAndLast()
        {
            DatabaseSet set = new DatabaseSet();
            // On an empty set the first database is null, but its name is the empty string rather
            // than null.
            Assert.Null(set.FirstDatabase);
            Assert.Equal(string.Empty, set.FirstDatabaseName);
            Assert.Null(set.LastDatabase);

            bool exists;
            Database first = set.createDatabase("first", out exists);
            Database last = set.createDatabase("last", out exists);
            last.MenuGroup.PropName = "LAST";
            // A bare Database has no MenuGroup (see the assertion below), so it adds no name. The
            // list therefore holds CUSTOM from first and LAST from last, in the order they were
            // added.
            set.addDatabase("empty", new Database(set));

            Assert.Equal(new[] { "CUSTOM", "LAST" }, set.getMenuGroupNames());
            Assert.Same(first, set.FirstDatabase);
            Assert.Equal("first", set.FirstDatabaseName);
            Assert.Null(set.LastDatabase.MenuGroup);
            Assert.Same(last, set.getDatabaseByName("LAST"));
        }
    }
}
