using System;
using System.Data.SQLite;
using System.Text;

namespace SQLControl
{
    /// <summary>
    /// Builds SQL text for one table from its field list and keeps the last successful read in
    /// Results.
    /// </summary>
    public class SQLiteTable
    {
        private SQLiteField[] columns;
        private string name;
        private object[,] tableData;
        /// <summary>
        /// Index into columns of the first field marked primary, or -1 when none is, so only one
        /// column ever becomes the key.
        /// </summary>
        private int firstPrimaryKeyField;

        #region Accessors
        public SQLiteField[] Columns
        {
            get { return columns; }
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Null until ReadEntireTable has assigned it.
        /// </summary>
        public object[,] Results
        {
            get { return tableData; }
        }
        #endregion

        /// <summary>
        /// Creates a Table with the specified name and fields.
        /// The first field marked as primary becomes the primary key; if none is marked, no primary key is declared.
        /// </summary>
        /// <param name="tName">The name of the table</param>
        /// <param name="tFields">The fields in the table. Constructed from SQLiteField class.</param>
        public SQLiteTable(string tName, params SQLiteField[] tFields)
        {
            name = tName;
            columns = tFields;
            tableData = null;

            // -1 means no primary key. Later fields marked primary are skipped by the break below.
            firstPrimaryKeyField = -1;
            // Iterate to find the first primary key
            for (int i = 0; i < columns.Length; i++)
            {
                if(columns[i].Primary == true)
                {
                    firstPrimaryKeyField = i;
                    break;
                }
            }
        }
        
        /// <summary>
        /// CREATE TABLE Customer_T (CustomerID INTEGER, CustomerName TEXT, PRIMARY KEY (CustomerID));
        /// </summary>
        public string CreationSQL()
        {
            StringBuilder SQL = new StringBuilder();
            // columns[0] is read unconditionally, so the table needs at least one field. With ID
            // marked primary this gives "CREATE TABLE T (ID ..., Name ..., PRIMARY KEY (ID));".
            SQL.AppendFormat("CREATE TABLE {0} ({1} {2}", name, columns[0].Name, columns[0].FieldType);
            for (int i = 1; i < columns.Length; i++)
            {
                SQLiteField fieldData = columns[i];
                SQL.AppendFormat(", {0} {1}", fieldData.Name, fieldData.FieldType);
            }
            if(firstPrimaryKeyField >= 0)
            {
                SQL.AppendFormat(", PRIMARY KEY ({0})", columns[firstPrimaryKeyField].Name);
            }
            SQL.Append(");");
            return SQL.ToString();
        }

        /// <summary>
        /// Generates the SQL used to insert data into a table.
        /// </summary>
        /// <param name="columnsAndValues">
        /// All column names come first, followed by their values in the same order. E.g.
        /// CustomerID, CustomerName, Age, 1, "Example Name", 10
        /// </param>
        public string InsertionSQL(params object[] columnsAndValues)
        {
            return InsertionSQLSpecificColumns(columnsAndValues);
        }
        // Returns SQL that inserts values with specified column names
        // Takes arguments in the form column1name, column2name, ..., column1value, column2value...
        // E.g. INSERT INTO Students (ID, Name, Major) VALUES ('1', 'Example Name', 'CCS');
        // Returns an empty string if no columns are given or the argument count is odd.
        private string InsertionSQLSpecificColumns(params object[] columnsAndValues)
        {
            // Integer division: ("ID", "Name", 1, "Bo") gives 2, with names at 0..1 and values at
            // 2..3. Five arguments also give 2, so the odd check below is still needed.
            int numCols = columnsAndValues.Length / 2;

            if (numCols < 1)
                return "";

            if (columnsAndValues.Length % 2 != 0)
                return "";

            StringBuilder SQL = new StringBuilder();
            // Column names go in unquoted through ToString, so a null name throws.
            SQL.AppendFormat("INSERT INTO {0} ({1}", name, columnsAndValues[0].ToString());
            for (int i = 1; i < numCols; i++)
            {
                SQL.AppendFormat(", {0}", columnsAndValues[i].ToString());
            }
            // Passing numCols as the start skips the names and emits only the values.
            SQL.AppendFormat(") {0};", CreateValuesString(numCols, columnsAndValues));
            return SQL.ToString();
        }

        // It is recommended that this method not be used, as it doesn't account for column order.
        // Returns SQL that inserts values not caring about what column they are in
        // Takes arguments in the form value1, value2, value3...
        /// <summary>
        /// Method is deprecated
        /// </summary>
        /// <param name="columnsAndValues"></param>
        public string InsertionSQLJustValues(params object[] columnsAndValues)
        {
            StringBuilder SQL = new StringBuilder();
            // Start 0 treats every argument as a value. With no column list, values must follow
            // the table's column order.
            SQL.AppendFormat("INSERT INTO {0} {1};", name, CreateValuesString(0, columnsAndValues));
            return SQL.ToString();
        }

        // Creates a string for a VALUES call
        // values will be converted to a string
        // and strings will be delimited by single quotes
        private string CreateValuesString(int startref, object[] columnsAndValues)
        {
            StringBuilder SQL = new StringBuilder();
            SQL.Append("VALUES (");
            // Reads indexes startref..Length-1. With startref 2 and four arguments that is indexes
            // 2 and 3. No values gives "VALUES ()".
            for (int i = 0; i < columnsAndValues.Length - startref; i++)
            {
                if (i != 0)
                {
                    SQL.Append(", ");
                }

                // Null becomes an unquoted NULL rather than the text 'NULL'.
                if (columnsAndValues[i + startref] == null)
                {
                    SQL.Append("NULL");
                }
                else if (columnsAndValues[i + startref].GetType() == typeof(string))
                {
                    //sanitize quotes
                    string quotefixup = columnsAndValues[i + startref].ToString();
                    if (quotefixup.Contains("'"))
                    {
                        // Single quotes are stored as backticks, so the text read back differs
                        // from what was passed in.
                        quotefixup = quotefixup.Replace("'", "`");
                    }

                    SQL.AppendFormat("'{0}'", quotefixup);
                }
                else if (columnsAndValues[i + startref].GetType() == typeof(bool))
                {
                    // Bools are written as 1/0, which the logical case in ReadEntireTable reads
                    // back as true/false.
                    SQL.Append((bool)columnsAndValues[i + startref] ? "1" : "0");
                }
                else
                {
                    // Everything else is written unquoted through ToString.
                    SQL.Append(columnsAndValues[i + startref].ToString());
                }
            }
            SQL.Append(")");
            return SQL.ToString();
        }

        /// <summary>
        /// SQL for updating a row. The argument format is the value of the primary key, then all 
        /// column names followed by their values in the same order. e.g. 
        /// UpdateSQL(1, AddressID, Name, 12345, "Example Name")
        /// </summary>
        /// <param name="primaryKeyID">The value of the primary key for the row that should be updated.</param>
        /// <param name="columnsAndValues">The column names and values to update.</param>
        public string UpdateSQL(int primaryKeyID, params object[] columnsAndValues)
        {
            return UpdateSQLJustValues(primaryKeyID, columnsAndValues);
        }

        // Returns SQL that updates a row whose primary key is the int argument "primaryKeyID"
        // The primarykey argument comes first, followed by the column names and then their values
        // With no field marked primary, the row is matched on its rowid
        public string UpdateSQLJustValues(int primaryKeyID, params object[] columnsAndValues)
        {
            StringBuilder SQL = new StringBuilder();
            // The key value is an int written directly. UpdateSQL(1, "Name", "Bo") gives "UPDATE T
            // SET Name = 'Bo' WHERE ID = 1;" when ID is the key.
            SQL.AppendFormat("UPDATE {0} SET {1} WHERE {2} = {3};", name, CreateSetString(columnsAndValues), firstPrimaryKeyField >= 0 ? columns[firstPrimaryKeyField].Name : "rowid", primaryKeyID);
            return SQL.ToString();
        }

        // Works like CreateValuesString, quoting strings and writing bools as 1/0
        // Creates string in format column1name = column1value, column2name = column2value...
        private string CreateSetString(object[] columnsAndValues)
        {
            // Names sit at 0..numCols-1 and values at numCols onward. With five arguments the last
            // one is never read. No pair check is made here.
            int numCols = columnsAndValues.Length / 2;
            StringBuilder SQL = new StringBuilder();
            for (int i = 0; i < numCols; i++)
            {
                //Column argument
                if (i != 0)
                {
                    SQL.Append(", ");
                }
                // ("A", "B", 1, 2) gives "A = 1, B = 2".
                SQL.AppendFormat("{0} = ", columnsAndValues[i]);
                //Value argument
                if (columnsAndValues[i + numCols] == null)
                {
                    SQL.Append("NULL");
                }
                else if (columnsAndValues[i + numCols].GetType() == typeof(string))
                {
                    //sanitize quotes
                    string quotefixup = columnsAndValues[i + numCols].ToString();
                    if (quotefixup.Contains("'"))
                    {
                        quotefixup = quotefixup.Replace("'", "`");
                    }

                    SQL.AppendFormat("'{0}'", quotefixup);
                }
                else if (columnsAndValues[i + numCols].GetType() == typeof(bool))
                {
                    SQL.Append((bool)columnsAndValues[i + numCols] ? "1" : "0");
                }
                else
                {
                    SQL.Append(columnsAndValues[i + numCols].ToString());
                }
            }
            return SQL.ToString();
        }
        
        /// <summary>
        /// Creates a string from the columns and values passed in to be turned into SQL.
        /// </summary>
        /// <param name="columnsAndValues">Column names followed by the values of the rows to delete.</param>
        /// <returns>String that holds the DELETE SQLite statement.</returns>
        public string DeleteSQL(params object[] columnsAndValues)
        {
            return DeletionSQLSpecificColumns(columnsAndValues);
        }
        
        /// <summary>
        /// Delete from a selected table SQLite
        /// </summary>
        /// <param name="columnsAndValues">Column names followed by the values the rows must match</param>
        /// <returns>A string representing a SQLite Delete statement</returns>
        private string DeletionSQLSpecificColumns(params object[] columnsAndValues)
        {
            // We'll want to use numColumns to make sure we have properly formatted pairs
            int numCols = columnsAndValues.Length / 2;

            // no column pairs were passed in
            if (numCols < 1)
                return "";

            // column name / value must be paired
            if (columnsAndValues.Length % 2 != 0)
                return "";

            StringBuilder SQL = new StringBuilder();
            SQL.AppendFormat("DELETE FROM {0} WHERE", name);
            for (int i = 0; i < numCols; i++)
            {
                // add the field name and value, a bool as the 1/0 it is stored as
                object value = columnsAndValues[i + numCols];
                // Every value is quoted below, so a bool becomes '1' or '0' rather than 'True' or
                // 'False'.
                if (value is bool)
                {
                    value = (bool)value ? "1" : "0";
                }
                // Numbers are quoted as text too. A null value throws on ToString.
                SQL.AppendFormat(" {0} = '{1}'", columnsAndValues[i].ToString(), value.ToString().Replace("'", "`"));
                
                // AND only goes between conditions: ("A", "B", 1, 2) gives "DELETE FROM T WHERE A
                // = '1' AND B = '2';".
                if (i != (numCols - 1))
                {
                    SQL.AppendFormat(" AND");
                }
            }
            SQL.Append(";");
            return SQL.ToString();
        }
        
        /// <summary>
            /// Generates a SQL query that selects all the columns in a particular
            /// table.
            /// </summary>
            /// <returns>Query as a string.</returns>
        protected string SelectAllString()
        {
            // No ORDER BY, so rows come in whatever order SQLite returns.
            return "SELECT * from " + name;
        }


        /// <summary>
            /// Reads all the data from a table. Data can be found in the Results
            /// property. Data will be acquired as an object[,] and can be 
            /// converted to string[,] if necessary.
            /// </summary>
            /// <param name="db">The database to read from.</param>
            /// <returns>Returns true on success and false on error.</returns>
        public bool ReadEntireTable(SQLiteClass db)
        {
            int rows;
            int cols;
            object[,] results;

            // First get all data just as storage class as we don't know type yet
            string query = SelectAllString();
            // On any false return before conversion starts, Results keeps its previous contents.
            if (!db.Query(query, out results, out rows, out cols))
            {
                return false;
            }

            // Verify that the sizes match
            if (cols != columns.GetLength(0))
            {
                return false;
            }

            // Look for optimization if all requested fields are strings
            bool allStrings = true;
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                SQLiteField field = columns[i];
                if(field.Type != SQLiteField.SQLiteFieldType.text)
                {
                    allStrings = false;
                    break;
                }
            }

            // If it was all strings, we're done, just return now.
            if (allStrings == true)
            {
                // The array returned by Query is kept as is, so empty cells are not replaced by ""
                // as they are on the converting path.
                tableData = results;
                return true;
            }

            // Cast the data to the appropriate types
            tableData = new object[rows, cols];
            try
            {
                for (int i = 0; i < cols; i++)
                {
                    for (int j = 0; j < rows; j++)
                    {
                        // Get the temporary string value...
                        string strValue = results[j, i] as string;
                        object val = null;

                        // Only cast data if it exists
                        if(strValue != null && strValue.Length > 0)
                        {
                            // Cast the data
                            try
                            {
                                switch (columns[i].Type)
                                {
                                    case SQLiteField.SQLiteFieldType.text:
                                        val = strValue;
                                        break;
                                    case SQLiteField.SQLiteFieldType.integer:
                                        // A FormatException falls through to the default, but an
                                        // OverflowException aborts the whole read.
                                        val = Convert.ToInt32(strValue);
                                        break;
                                    case SQLiteField.SQLiteFieldType.logical:
                                        // Only "1" or "True" in that exact case count as true.
                                        // "true", "0" and "yes" all become false.
                                        if (strValue.CompareTo("1") == 0 || strValue.CompareTo(bool.TrueString) == 0)
                                        {
                                            val = true;
                                        }
                                        else
                                        {
                                            val = false;
                                        }
                                        break;
                                    case SQLiteField.SQLiteFieldType.number:
                                        // Stored as a single-precision float.
                                        val = Convert.ToSingle(strValue);
                                        break;
                                    default:
                                        val = "";
                                        break;
                                }
                            }
                            catch (FormatException)
                            {
                                // Unparsable values are treated like missing ones below
                            }
                        }

                        // If there was no value, store the "" value for text, and 0 for numbers.
                        if(val == null)
                        {
                            // Empty and unparsable cells get "", 0, false or 0.0f, so they can't
                            // be told apart from stored zeros or empty text.
                            switch (columns[i].Type)
                            {
                                case SQLiteField.SQLiteFieldType.text:
                                    val = "";
                                    break;
                                case SQLiteField.SQLiteFieldType.integer:
                                    val = 0;
                                    break;
                                case SQLiteField.SQLiteFieldType.logical:
                                    val = false;
                                    break;
                                case SQLiteField.SQLiteFieldType.number:
                                    val = 0.0f;
                                    break;
                                default:
                                    val = "";
                                    break;
                            }
                        }

                        // Store the new data value
                        tableData[j, i] = val;
                    }
                }
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }

            // Data load succeeded
            return true;
        }
        
        /// <summary>
        /// Get the column names of this table.
        /// </summary>
        /// <param name="names">The array of strings to hold the column names.</param>
        public void GetTableColumnNames(out string[] names)
        {
            // Every field flagged primary gets "*", not only the one used as the key.
            names = new string[columns.Length];
            for (int i = 0; i < columns.Length; i++)
                names[i] = columns[i].Name + (columns[i].Primary ? "*":"");
        }





    }
}
