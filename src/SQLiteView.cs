using System.Text;

namespace SQLControl
{
    /// <summary>
    /// A read only view of the database to assist in seperation of concerns through views
    /// The implementiation is to create a subclass from this class, then override the 'GetSQL' function.
    /// To insure that your newly implemented class stays read only, don't provide "Set"/"Mutator" methods that 
    /// perform SQL functionality.
    /// </summary>
    public abstract class SQLiteView
    {
        /// <summary>
        /// {0} is the view name and {1} is the subclass's SELECT, so GetSQL should not end with its
        /// own semicolon.
        /// </summary>
        private readonly string strBaseConstructionSql = "CREATE VIEW {0} AS {1} ;";
        private readonly string strBaseDestructionSql = "DROP VIEW {0}";
        /// <summary>
        /// Stays null under the parameterless constructor until ViewName is set. A null name is
        /// formatted as empty text.
        /// </summary>
        private string viewName;

        /// <summary>
        /// Both creation and drop SQL read this name. Changing it after creating the view makes
        /// DestructionSQL name a different view.
        /// </summary>
        public string ViewName {
           get { return viewName; } 
           set { viewName = value; }
        }

        /// <summary>
        /// Default construct. For now, it does nothing.
        /// </summary>
        protected SQLiteView()
        {
        }

        /// <summary>
        /// Ctor for SQLiteView. Takes in the name of a view, which the SQLs 'CREATE VIEW'/'DROP VIEW' use when they are requested.
        /// Requires overriding a function 'GetSQL', which is where you implement the grunt work of what is actually being requested as an SQL function.
        /// </summary>
        /// <param name="strViewName">Name of the View (to be queried.)</param>
        protected SQLiteView(string strViewName)
        {
            viewName = strViewName;
        }

        /// <summary>
        /// Function returns the string that can be used to create a view in SQLite.
        /// </summary>
        /// <returns>SQL Query as a string.</returns>
        public string CreationSQL()
        {
            StringBuilder SQL = new StringBuilder();
            // GetSQL is called again on every request, so the text reflects the subclass's state
            // at that moment.
            SQL.AppendFormat(strBaseConstructionSql, viewName, GetSQL());
            return SQL.ToString();
        }
        /// <summary>
        /// Generate the SQL that will destroy a view in SQLite.
        /// </summary>
        /// <returns>SQL Query as a string.</returns>
        public string DestructionSQL()
        {
            StringBuilder SQL = new StringBuilder();
            SQL.AppendFormat(strBaseDestructionSql, viewName);
            return SQL.ToString();
        }
        /// <summary>
        /// Returns the SQL to construct the view (beginning with a SELECT)
        /// </summary>
        protected abstract string GetSQL();
    }
}
