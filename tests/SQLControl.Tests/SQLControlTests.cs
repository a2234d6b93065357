/*
 * Runs xunit tests over the SQLControl library: SQLiteClass for opening, executing, querying and
 * listing the schema, and SQLiteTable for building SQL. SQLiteField's type mapping and
 * SQLiteView's creation and drop SQL are covered too. xunit builds one class instance per test, so
 * each test gets its own database path in a new temp folder, and Dispose closes the database and
 * removes the folder. Most tests build a statement with a People table object, run it with
 * db.Execute, and then check the stored rows through db.Query, which returns each cell as text.
 */
using System;
using System.IO;
using SQLControl;
using Xunit;

namespace SQLControl.Tests
{
    /// <summary>
    /// Each test gets a database file in a fresh temp folder; xunit makes one instance per test.
    /// </summary>
    public class SQLControlTests : IDisposable
    {
        /// <summary>
        /// CreateTempSubdirectory makes a new uniquely named folder under the temp path, so no two
        /// tests share a database file.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("sqlcontrol").FullName;
        private readonly SQLiteClass db;

        public SQLControlTests()
        {
            db = new SQLiteClass(Path.Combine(folder, "test.db"));
        }

        public void Dispose()
        {
            // The database is disposed before the folder is deleted, so the file it uses is
            // released first.
            db.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OpenAndCloseAFile()
        {
            Assert.True(db.Open());
            Assert.True(File.Exists(db.FileName));
            Assert.True(db.Close());
            // This test disposes early, and the class Dispose calls db.Dispose again, so the test
            // relies on a second Dispose being harmless.
            db.Dispose();

            // The path runs through a folder that does not exist, so Open is expected to fail and
            // record its error.
            SQLiteClass missing = new SQLiteClass(Path.Combine(folder, "no such folder", "test.db"));
            Assert.False(missing.Open());
            Assert.StartsWith("SQLiteClass Open Exception", missing.LastError);
        }

        [Fact]
        public void ExecuteRunsAStatement()
        {
            Assert.True(db.Execute("CREATE TABLE T (a INTEGER)"));
            // The second CREATE fails because T already exists; Execute reports this as false plus
            // a prefixed LastError instead of throwing.
            Assert.False(db.Execute("CREATE TABLE T (a INTEGER)"));
            Assert.StartsWith("SQLiteClass Execute Exception", db.LastError);
        }

        [Fact]
        public void QueryGivesEachCellAsText()
        {
            db.Execute("CREATE TABLE T (a INTEGER, b TEXT)");
            db.Execute("INSERT INTO T VALUES (1, 'x'), (2, NULL)");

            // The integer 1 comes back as "1", and the NULL cell comes back as an empty string.
            Assert.True(db.Query("SELECT a, b FROM T ORDER BY a", out object[,] results, out int rows, out int cols));
            Assert.Equal(2, rows);
            Assert.Equal(2, cols);
            Assert.Equal(new object[,] { { "1", "x" }, { "2", "" } }, results);

            // A failed query leaves results null and both counts at zero.
            Assert.False(db.Query("SELECT nothing FROM nowhere", out results, out rows, out cols));
            Assert.Null(results);
            Assert.Equal(0, rows);
            Assert.Equal(0, cols);
            Assert.StartsWith("SQLiteClass Query Exception", db.LastError);
        }

        [Fact]
        public void LastInsertRowIdIsTheLastRowsId()
        {
            db.Execute("CREATE TABLE T (id INTEGER PRIMARY KEY, b TEXT)");
            db.Execute("INSERT INTO T (b) VALUES ('x')");
            db.Execute("INSERT INTO T (id, b) VALUES (41, 'y')");
            db.Execute("INSERT INTO T (b) VALUES ('z')");
            // The first insert gets id 1 and the second sets 41 explicitly, so the third automatic
            // id is one past the largest existing id, giving 42.
            Assert.Equal(42, db.GetLastInsertRowID());
        }

        [Fact]
        public void GetColumnsMapsDeclaredTypes()
        {
            // VARCHAR(9) is expected to map to text, FLOAT to number, and BOOLEAN to logical.
            db.Execute("CREATE TABLE T (a INTEGER, b FLOAT, c BOOLEAN, d TEXT, e BLOB, f VARCHAR(9))");

            SQLiteField[] columns = db.GetColumns("T");
            Assert.Equal(new[] { "a", "b", "c", "d", "e", "f" }, Array.ConvertAll(columns, c => c.Name));
            Assert.Equal(new[] {
                SQLiteField.SQLiteFieldType.integer, SQLiteField.SQLiteFieldType.number,
                SQLiteField.SQLiteFieldType.logical, SQLiteField.SQLiteFieldType.text,
                SQLiteField.SQLiteFieldType.blob, SQLiteField.SQLiteFieldType.text },
                Array.ConvertAll(columns, c => c.Type));
            Assert.Equal(new[] { "a", "b", "c", "d", "e", "f" }, db.GetColumnNames("T"));

            // For an unknown table, GetColumns gives null while GetColumnNames gives an empty
            // array.
            Assert.Null(db.GetColumns("Missing"));
            Assert.Empty(db.GetColumnNames("Missing"));
        }

        [Fact]
        public void TableAndViewNamesListWhatWasMade()
        {
            db.Execute("CREATE TABLE A (x INTEGER)");
            db.Execute("CREATE TABLE B (y TEXT)");
            db.Execute("CREATE VIEW V AS SELECT x FROM A");

            // Views stay out of the table list, and tables stay out of the view list.
            Assert.Equal(new[] { "A", "B" }, db.GetTableNames());
            Assert.Equal(new[] { "V" }, db.GetViewNames());
        }

        [Fact]
        public void FieldTypeNamesMapBothWays()
        {
            // The lookup ignores case; the last case shows that a name with no match, such as
            // DATETIME, falls back to text.
            Assert.Equal(SQLiteField.SQLiteFieldType.text, SQLiteField.GetSqlLiteFieldType("text"));
            Assert.Equal(SQLiteField.SQLiteFieldType.integer, SQLiteField.GetSqlLiteFieldType("Integer"));
            Assert.Equal(SQLiteField.SQLiteFieldType.number, SQLiteField.GetSqlLiteFieldType("FLOAT"));
            Assert.Equal(SQLiteField.SQLiteFieldType.logical, SQLiteField.GetSqlLiteFieldType("boolean"));
            Assert.Equal(SQLiteField.SQLiteFieldType.blob, SQLiteField.GetSqlLiteFieldType("bLoB"));
            Assert.Equal(SQLiteField.SQLiteFieldType.text, SQLiteField.GetSqlLiteFieldType("DATETIME"));

            // FieldType turns each type back into its upper-case SQL name, so mapping the name
            // there and back returns it unchanged.
            foreach (string name in new[] { "TEXT", "INTEGER", "FLOAT", "BOOLEAN", "BLOB" })
                Assert.Equal(name, new SQLiteField("f", SQLiteField.GetSqlLiteFieldType(name)).FieldType);
        }

        private SQLiteTable People()
        {
            return new SQLiteTable("People",
                new SQLiteField("Id", SQLiteField.SQLiteFieldType.integer, true),
                new SQLiteField("Name", SQLiteField.SQLiteFieldType.text),
                new SQLiteField("Score", SQLiteField.SQLiteFieldType.number),
                new SQLiteField("Active", SQLiteField.SQLiteFieldType.logical));
        }

        [Fact]
        public void CreationSqlDeclaresThePrimaryKeyOnlyWhenOneIsMarked()
        {
            // The PRIMARY KEY clause is added only for the field marked true; number is written as
            // FLOAT and logical as BOOLEAN.
            Assert.Equal("CREATE TABLE People (Id INTEGER, Name TEXT, Score FLOAT, Active BOOLEAN, PRIMARY KEY (Id));", People().CreationSQL());
            // One unmarked field per enum value, taken in declaration order: text, integer,
            // number, logical, blob.
            SQLiteField.SQLiteFieldType[] types = (SQLiteField.SQLiteFieldType[])Enum.GetValues(typeof(SQLiteField.SQLiteFieldType));
            SQLiteTable plain = new SQLiteTable("Plain", Array.ConvertAll(types, t => new SQLiteField("f" + t, t)));
            Assert.Equal("CREATE TABLE Plain (ftext TEXT, finteger INTEGER, fnumber FLOAT, flogical BOOLEAN, fblob BLOB);", plain.CreationSQL());

            Assert.True(db.Execute(plain.CreationSQL()));
            Assert.Equal(types, Array.ConvertAll(db.GetColumns("Plain"), c => c.Type));
        }

        [Fact]
        public void InsertionSqlQuotesStringsAndWritesBoolsAsDigits()
        {
            SQLiteTable t = People();
            // Arguments are names followed by as many values, so six arguments give three pairs.
            // The apostrophe becomes a backtick and true becomes 1. An odd count or no arguments
            // gives an empty string.
            Assert.Equal("INSERT INTO People (Name, Score, Id) VALUES ('O`Brien', 7, 1);", t.InsertionSQL("Name", "Score", "Id", "O'Brien", 7, true));
            // This form omits the column list, so the values must follow the table's field order;
            // false is written as 0.
            Assert.Equal("INSERT INTO People VALUES (3, 'Ada', 0);", t.InsertionSQLJustValues(3, "Ada", false));
            Assert.Equal("", t.InsertionSQL("Name", "Score", "Ada"));
            Assert.Equal("", t.InsertionSQL());

            Assert.True(db.Execute(t.CreationSQL()));
            // Id is left out, so the new row gets 1, and the stored name keeps the backtick.
            Assert.True(db.Execute(t.InsertionSQL("Name", "Score", "O'Brien", 7)));
            db.Query("SELECT Id, Name, Score FROM People", out object[,] results, out _, out _);
            Assert.Equal(new object[,] { { "1", "O`Brien", "7" } }, results);
        }

        [Fact]
        public void UpdateSqlChangesTheRowWithThatPrimaryKey()
        {
            SQLiteTable t = People();
            db.Execute(t.CreationSQL());
            db.Execute(t.InsertionSQL("Name", "Score", "Ada", 1));
            db.Execute(t.InsertionSQL("Name", "Score", "Bob", 2));

            // The first argument is the primary key value 2; the names and values after it are
            // paired as in InsertionSQL, so Bob's row becomes Bo`b with Score 5.
            Assert.True(db.Execute(t.UpdateSQL(2, "Name", "Score", "Bo'b", 5)));
            db.Query("SELECT Name, Score FROM People ORDER BY Id", out object[,] results, out _, out _);
            Assert.Equal(new object[,] { { "Ada", "1" }, { "Bo`b", "5" } }, results);
        }

        [Fact]
        public void DeleteSqlRemovesRowsMatchingEveryPair()
        {
            SQLiteTable t = People();
            db.Execute(t.CreationSQL());
            db.Execute(t.InsertionSQL("Name", "Score", "Ada", 1));
            db.Execute(t.InsertionSQL("Name", "Score", "Ada", 2));
            db.Execute(t.InsertionSQL("Name", "Score", "Bob", 1));

            // Only the row where both Name is Ada and Score is 1 matches, so id 1 goes, while id 2
            // (Ada, 2) and id 3 (Bob, 1) stay.
            Assert.True(db.Execute(t.DeleteSQL("Name", "Score", "Ada", 1)));
            db.Query("SELECT Id FROM People ORDER BY Id", out object[,] results, out _, out _);
            Assert.Equal(new object[,] { { "2" }, { "3" } }, results);
            // Cy gets id 4 and Active 1. The older rows have a NULL Active, so deleting on Active
            // true removes only id 4.
            db.Execute(t.InsertionSQL("Name", "Active", "Cy", true));
            Assert.True(db.Execute(t.DeleteSQL("Active", true)));
            db.Query("SELECT Id FROM People ORDER BY Id", out results, out _, out _);
            Assert.Equal(new object[,] { { "2" }, { "3" } }, results);
            Assert.Equal("", t.DeleteSQL("Name", "Score", "Ada"));
            Assert.Equal("", t.DeleteSQL());
        }

        [Fact]
        public void ReadEntireTableGivesTypedValues()
        {
            SQLiteTable t = People();
            db.Execute(t.CreationSQL());
            db.Execute(t.InsertionSQL("Name", "Score", "Active", "Ada", 2.5, true));
            db.Execute(t.InsertionSQL("Name", "Score", "Active", "Bob", 1, false));
            // Only Id is set on this row, so ReadEntireTable is expected to turn NULL Name into
            // "", Score into 0f, and Active into false.
            db.Execute("INSERT INTO People (Id) VALUES (7)");

            Assert.True(t.ReadEntireTable(db));
            // Unlike Query, cells are typed by field: integer gives int, number gives float, and
            // logical gives bool.
            Assert.Equal(new object[,] { { 1, "Ada", 2.5f, true }, { 2, "Bob", 1f, false }, { 7, "", 0f, false } }, t.Results);

            SQLiteTable narrow = new SQLiteTable("People", new SQLiteField("Id", SQLiteField.SQLiteFieldType.integer));
            // A table object that declares only Id is expected to fail against the four-column
            // People table.
            Assert.False(narrow.ReadEntireTable(db));
        }

        [Fact]
        public void TableColumnNamesMarkThePrimaryField()
        {
            People().GetTableColumnNames(out string[] names);
            // The primary key field's name carries a trailing asterisk.
            Assert.Equal(new[] { "Id*", "Name", "Score", "Active" }, names);
        }

        private class NamesView : SQLiteView
        {
            /// <summary>
            /// Used with an object initializer that sets ViewName, as in the last assertion.
            /// </summary>
            public NamesView() { }

            public NamesView(string name) : base(name) { }

            protected override string GetSQL()
            {
                return "SELECT Name FROM People";
            }
        }

        [Fact]
        public void ViewSqlCreatesAQueryableViewAndDropsIt()
        {
            NamesView view = new NamesView("Names");
            // The creation text is "CREATE VIEW", the name, "AS", then GetSQL, ending in " ;" with
            // a space; the drop text has no semicolon.
            Assert.Equal("CREATE VIEW Names AS SELECT Name FROM People ;", view.CreationSQL());
            Assert.Equal("DROP VIEW Names", view.DestructionSQL());

            SQLiteTable t = People();
            db.Execute(t.CreationSQL());
            db.Execute(t.InsertionSQL("Name", "Ada"));
            Assert.True(db.Execute(view.CreationSQL()));
            Assert.True(db.Query("SELECT * FROM Names", out object[,] results, out _, out _));
            Assert.Equal(new object[,] { { "Ada" } }, results);
            Assert.True(db.Execute(view.DestructionSQL()));
            Assert.Empty(db.GetViewNames());

            // DestructionSQL reads the current ViewName, so renaming changes which view it drops.
            view.ViewName = "Renamed";
            Assert.Equal("DROP VIEW Renamed", view.DestructionSQL());
            Assert.Equal("CREATE VIEW Other AS SELECT Name FROM People ;", new NamesView { ViewName = "Other" }.CreationSQL());
        }
    }
}
