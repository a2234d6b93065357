using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SQLite;
using System.Data;

namespace SQLControl {
    /////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// The SQLiteClass class provides a straightforward way to connect into and interrogate
    /// a SQLite database.
    /// </summary>
    public class SQLiteClass : IDisposable {

        #region Variables and Properties...

        private string fileName;
        /// <summary>
        /// Gets the name of the SQLite file being used
        /// </summary>
        public string FileName {
            get { return fileName; }
        }

        private string lastError;
        /// <summary>
        /// Gets the last error recorded when using a SQLiteClass.
        /// </summary>
        public string LastError {
            get { return lastError; }
        }

        private SQLiteConnection connection;

        #endregion

        #region Destructors/Open/Close...

        /// <summary>
        /// The SQLiteClass constructor.
        /// </summary>
        /// <param name="name">The filename of the SQLite database</param>
        public SQLiteClass(string name) {
            fileName = name;

            // Create the connection...
            SQLiteConnectionStringBuilder scsb = new SQLiteConnectionStringBuilder();
            scsb.DataSource = fileName;

            // The connection is only created here, not opened. It opens lazily on the first Open,
            // Execute, Query or schema call.
            connection = new SQLiteConnection(scsb.ConnectionString);
        }

        /// <summary>
        /// The SQLiteClass destructor.
        /// </summary>
        ~SQLiteClass() {
            Dispose(false);
        }

        /// <summary>
        /// Dispose of the object
        /// </summary>
        public void Dispose() {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose stops the finalizer from closing
            // the connection a second time.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Both the finalizer and Dispose route here and close the connection. The flag is ignored,
        /// so the same work runs on either path.
        /// </summary>
        private void Dispose(bool disposing) {
            Close();
        }

        /// <summary>
        /// Open the connection to the database
        /// </summary>
        /// <returns>True if the connection opened successfully</returns>
        public bool Open() {
            try {
                // Open the connection into our database...
                if (connection.State != System.Data.ConnectionState.Open) {
                    connection.Open();
                }
            }
            catch (Exception e) {
                // Errors are recorded in LastError rather than thrown, and the caller sees only
                // false. LastError is overwritten by the next failure and is never cleared on
                // success.
                lastError = "SQLiteClass Open Exception: " + e.Message;
                return false;
            }

            // Return if our connection is opened...
            return (connection.State == System.Data.ConnectionState.Open);
        }

        /// <summary>
        /// Close the connection to the database
        /// </summary>
        /// <returns>True if the connection closed successfully</returns>
        public bool Close() {
            try {
                connection.Close();
                // Closing an already closed connection still reports true here.
                return (connection.State == System.Data.ConnectionState.Closed);
            }
            catch (Exception e) {
                lastError = "SQLiteClass Close Exception: " + e.Message;
                return false;
            }
        }

        #endregion

        #region Run Query.../Execute...

        /// <summary>
        /// Execute a command on the SQLite database
        /// </summary>
        /// <param name="sql">The SQL string to execute</param>
        /// <returns>True if successful</returns>
        public bool Execute(string sql) {
            try {
                if (!Open()) {
                    return false;
                }

                // Execute runs the SQL through ExecuteNonQuery, so any rows a statement returns
                // are discarded.
                using (SQLiteCommand sqlc = new SQLiteCommand(sql, connection)) {
                    sqlc.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception e) {
                lastError = "SQLiteClass Execute Exception: " + e.Message;
            }
            return false;
        }

        /// <summary>
        /// Query the SQLite database
        /// </summary>
        /// <param name="sql">The SQL query to execute</param>
        /// <param name="results">An array of object results</param>
        /// <param name="rows">The number of rows of <paramref name="results"/></param>
        /// <param name="cols">The number of columns of <paramref name="results"/></param>
        /// <returns>True if successful</returns>
        public bool Query(string sql, out object[,] results, out int rows, out int cols) {
            try {
                // The out values are set before anything can fail, so every return path leaves
                // them defined. If Open fails, results stays null with 0 rows and 0 cols.
                rows = 0;
                cols = 0;
                results = null;
                if (!Open()) {
                    return false;
                }

                // The reader is disposed with the command, so its statement is released even when
                // reading a row throws.
                using (SQLiteCommand sqlc = new SQLiteCommand(sql, connection))
                using (SQLiteDataReader reader = sqlc.ExecuteReader()) {
                    cols = reader.FieldCount;

                    List<object[]> rowBuffer = new List<object[]>();
                    while (reader.Read()) {
                        object[] row = new object[cols];
                        // A row is buffered only when GetValues reports at least one copied field.
                        // With a zero-column result, no rows are kept and rows stays 0.
                        if (reader.GetValues(row) > 0) {
                            rowBuffer.Add(row);
                        }
                    }
                    // The row count is only known after the reader is drained, which is why rows
                    // are buffered in a list first and then copied into a fixed-size 2D array. For
                    // example, 3 rows of 4 columns give a [3,4] array.
                    rows = rowBuffer.Count;

                    // Convert to a 2D array...
                    results = new object[rows, cols];
                    int r = 0;
                    foreach (object[] row in rowBuffer) {
                        for (int f = 0; f < cols; f++) {
                            // Every cell is stored as its ToString() text, so callers get strings
                            // rather than typed values. A DBNull cell becomes an empty string, and
                            // a blob becomes the name of its array type rather than its bytes.
                            results[r, f] = row[f].ToString();
                        }
                        r++;
                    }
                }
                return true;
            }
            catch (Exception e) {
                lastError = "SQLiteClass Query Exception: " + e.Message;
                results = null;
                rows = 0;
                cols = 0;
            }
            return false;
        }

        /// <summary>
        /// Get the ID of the last inserted row
        /// </summary>
        /// <returns>The last row ID</returns>
        public int GetLastInsertRowID() {
            try {
                if (!Open()) {
                    return 0;
                }

                // last_insert_rowid() reports the last insert made on this same connection.
                // Keeping one connection open across Execute and this call is what makes the id
                // meaningful.
                using (SQLiteCommand sqlc = new SQLiteCommand("SELECT last_insert_rowid()", connection)) {
                    // last_insert_rowid() returns a 64-bit integer, so the scalar is unboxed as
                    // Int64 first. Unboxing it straight to int would throw.
                    Int64 id = (Int64)sqlc.ExecuteScalar();
                    // The value is narrowed to int. Row ids above Int32.MaxValue wrap, for example
                    // 2147483648 becomes -2147483648.
                    return (int)id;
                }
            }
            catch (Exception e) {
                lastError = "SQLiteClass GetLastInsertRowID Exception: " + e.Message;
            }
            // A return of 0 covers three cases: Open failed, the query threw, or no row has been
            // inserted on this connection. Check LastError to tell them apart.
            return 0;
        }

        #endregion

        #region GetColumns.../GetTableNames...

        /// <summary>
        /// Get the columns of a table in this SQLite database
        /// </summary>
        /// <param name="tableName">The table name to interrogate</param>
        /// <returns>An array of SQLiteFields</returns>
        public SQLiteField[] GetColumns(string tableName) {
            // The result stays null, not an empty array, when the connection cannot open or the
            // table has no columns.
            SQLiteField[] columns = null;

            if (Open()) {
                // The third restriction value filters by table name. Passing null leaves that
                // position unrestricted.
                DataTable schema = connection.GetSchema("Columns", new string[] { null, null, tableName });
                if (schema.Rows.Count > 0) {
                    columns = new SQLiteField[schema.Rows.Count];
                    int fieldPos = 0;
                    foreach (DataRow row in schema.Rows) {
                        // data_type is read as a string. Any declared type that is not one of the
                        // five known names maps to text.
                        SQLiteField.SQLiteFieldType fieldType = SQLiteField.GetSqlLiteFieldType((string)row["data_type"]);
                        columns[fieldPos++] = new SQLiteField((string)row["column_name"], fieldType);
                    }
                }
            }
            return columns;
        }

        /// <summary>
        /// Get the names of the columns for a specific table in the SQLite database referenced in this code
        /// </summary>
        /// <param name="tableName">The table name to get the columns for</param>
        /// <returns>List of column names</returns>
        public List<string> GetColumnNames(string tableName) {
            // Unlike GetColumns, this returns an empty list rather than null when nothing is
            // found.
            List<string> allColumns = new List<string>();

            // Get the columns in our Sqlite database table...
            if (Open()) {
                DataTable schema = connection.GetSchema("Columns", new string[] {null, null, tableName});

                if (schema.Rows.Count > 0) {
                    foreach (DataRow row in schema.Rows) {
                        allColumns.Add((string)row["column_name"]);
                    }
                }
            }
            return allColumns;
        }

        /// <summary>
        /// Get the view names in this SQLite database
        /// </summary>
        /// <returns>List of view names</returns>
        public List<string> GetViewNames() {
            List<string> allViews = new List<string>();

            if (Open()) {
                // The same four-value restriction array is used here as in GetTableNames, with
                // "TABLE" in the fourth position.
                DataTable schema = connection.GetSchema("Views", new string[4] { null, null, null, "TABLE" });
                foreach (DataRow row in schema.Rows) {
                    allViews.Add(row["TABLE_NAME"].ToString());
                }
            }
            return allViews;
        }

        /// <summary>
        /// Get the table names in this SQLite database
        /// </summary>
        /// <returns>List of table names</returns>
        public List<string> GetTableNames() {
            List<string> allTables = new List<string>();

            if (Open()) {
                DataTable schema = connection.GetSchema("Tables", new string[4] { null, null, null, "TABLE" });
                foreach (DataRow row in schema.Rows) {
                    allTables.Add(row["TABLE_NAME"].ToString());
                }
            }
            return allTables;
        }

        #endregion
    }

    ///////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// A SQLiteDataset class which shouldn't appear in your classlist unless inherited.
    /// </summary>
    abstract class SQLiteDataset {
        /// <summary>
        /// The private constructor means no class outside SQLiteDataset can derive from it.
        /// </summary>
        private SQLiteDataset() {
        }

        /// <summary>
        /// An example function in the SQLite Dataset
        /// </summary>
        /// <param name="ID">An ID</param>
        /// <returns>A generic object</returns>
        public abstract object Entry(int ID);
    }

    ///////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// The SQLite field helper class
    /// </summary>
    public class SQLiteField {
        /// <summary>
        /// SQLite supported field types
        /// </summary>
        public enum SQLiteFieldType {
            /// <summary>
            /// Text field
            /// </summary>
            text,
            /// <summary>
            /// Integer field
            /// </summary>
            integer,
            /// <summary>
            /// Number field
            /// </summary>
            number,
            /// <summary>
            /// Logical field
            /// </summary>
            logical,
            /// <summary>
            /// Binary bytes field
            /// </summary>
            blob
        };

        // Private variables...
        private SQLiteFieldType type;
        private string name;
        private bool primary, unique;

        /// <summary>
        /// Get the Type of the field
        /// </summary>
        public SQLiteFieldType Type {
            get { return type; }
        }


        /// <summary>
        /// Get field type from a string
        /// </summary>
        /// <param name="text">The text to get as a SQLiteFieldType</param>
        /// <returns>The appropriate SQLiteFieldType</returns>
        public static SQLiteFieldType GetSqlLiteFieldType(string text) {
            // From documentation at http://www.sqlite.org/datatype3.html

            // SQLite types can be:
            // TEXT
            // INTEGER
            // FLOAT
            // BOOLEAN
            // BLOB
            if (text.ToUpper().Equals("TEXT")) {
                return SQLiteFieldType.text;
            }
            if (text.ToUpper().Equals("INTEGER")) {
                return SQLiteFieldType.integer;
            }
            if (text.ToUpper().Equals("FLOAT")) {
                return SQLiteFieldType.number;
            }
            if (text.ToUpper().Equals("BOOLEAN")) {
                return SQLiteFieldType.logical;
            }
            if (text.ToUpper().Equals("BLOB")) {
                return SQLiteFieldType.blob;
            }

            // But, they can be lots of things...
            return SQLiteFieldType.text;
        }


        /// <summary>
        /// Get the field type
        /// </summary>
        public string FieldType {
            get {
                switch (type) {
                    case SQLiteFieldType.text:
                        return "TEXT";
                    case SQLiteFieldType.integer:
                        return "INTEGER";
                    case SQLiteFieldType.number:
                        return "FLOAT";
                    case SQLiteFieldType.logical:
                        return "BOOLEAN";
                    case SQLiteFieldType.blob:
                        return "BLOB";
                }
                // This fallback mirrors GetSqlLiteFieldType, so a name that round-trips through
                // the enum maps back to one of the same five names.
                return "TEXT";
            }
        }

        /// <summary>
        /// Get the name of the field
        /// </summary>
        public string Name {
            get { return name; }
        }

        /// <summary>
        /// Get if this is a primary key field
        /// </summary>
        public bool Primary {
            get { return primary; }
        }

        /// <summary>
        /// Get if this field should be a unique field
        /// </summary>
        public bool Unique {
            get { return unique; }
        }

        /// <summary>
        /// The SQLite Field constructor
        /// </summary>
        /// <param name="n">The field name</param>
        /// <param name="t">The field type</param>
        public SQLiteField(string n, SQLiteFieldType t) {
            // Fields built from a schema lookup always have Primary and Unique set to false.
            Initialise(n, t, false, false);
        }

        /// <summary>
        /// The SQLite Field constructor
        /// </summary>
        /// <param name="n">The field name</param>
        /// <param name="t">The field type</param>
        /// <param name="p">Whether the field is primary</param>
        public SQLiteField(string n, SQLiteFieldType t, bool p) {
            Initialise(n, t, p, false);
        }

        /// <summary>
        /// The SQLite Field constructor
        /// </summary>
        /// <param name="n">The field name</param>
        /// <param name="t">The field type</param>
        /// <param name="p">Whether the field is primary</param>
        /// <param name="u">Whether the field is unique</param>
        public SQLiteField(string n, SQLiteFieldType t, bool p, bool u) {
            Initialise(n, t, p, u);
        }

        /// <summary>
        /// Initialise the SQLite Field
        /// </summary>
        /// <param name="name">The field name</param>
        /// <param name="type">The field type</param>
        /// <param name="primary">Whether the field is primary</param>
        /// <param name="unique">Whether the field is unique</param>
        private void Initialise(string name, SQLiteFieldType type, bool primary, bool unique) {
            this.primary = primary;
            this.name = name;
            this.type = type;
            this.unique = unique;
        }
    }
}
