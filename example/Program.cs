/*
 * Opens the SQLite database file named by the only argument, creates a People table, and inserts
 * three rows. It then updates the last inserted row, deletes the rows named Ada, prints what
 * remains, lists the tables and the People columns, and creates a view. Each step that returns a
 * bool goes through Report, which prints db.LastError on false and lets the program carry on, so
 * one failed step does not stop the later ones.
 */
using System;
using SQLControl;

// Exactly one argument is accepted; any other count prints the usage line and exits with code 1.
if (args.Length != 1)
{
    Console.WriteLine("usage: dotnet run --project example -- <database file>");
    return 1;
}

using (SQLiteClass db = new SQLiteClass(args[0]))
{
    // Wherever a call returns false, print why and go on.
    void Report(bool ok)
    {
        if (!ok)
            Console.WriteLine("Failed: " + db.LastError);
    }

    Report(db.Open());
    SQLiteTable people = new SQLiteTable("People",
        new SQLiteField("Id", SQLiteField.SQLiteFieldType.integer, true),
        new SQLiteField("Name", SQLiteField.SQLiteFieldType.text),
        new SQLiteField("Score", SQLiteField.SQLiteFieldType.number),
        new SQLiteField("Active", SQLiteField.SQLiteFieldType.logical));
    Report(db.Execute(people.CreationSQL()));

    Report(db.Execute(people.InsertionSQL("Name", "Score", "Active", "Ada", 91.5, true)));
    Report(db.Execute(people.InsertionSQL("Name", "Score", "Active", "O'Brien", 42.25, false)));
    Report(db.Execute(people.InsertionSQL("Name", "Score", "Active", "Grace", 77, true)));
    // Read straight after the third insert, so it is Grace's row id, and the update below changes
    // her Score.
    int lastId = db.GetLastInsertRowID();
    Console.WriteLine("Last insert id: " + lastId);

    Report(db.Execute(people.UpdateSQL(lastId, "Score", 88.5)));
    Report(db.Execute(people.DeleteSQL("Name", "Ada")));

    if (people.ReadEntireTable(db))
    {
        // Results is a rows-by-columns array: dimension 0 counts rows and dimension 1 counts
        // columns, printed here with " | " between cells.
        for (int r = 0; r < people.Results.GetLength(0); r++)
        {
            string line = "";
            for (int c = 0; c < people.Results.GetLength(1); c++)
                line += (c > 0 ? " | " : "") + people.Results[r, c];
            Console.WriteLine(line);
        }
    }
    else
    {
        Report(false);
    }

    Console.WriteLine("Tables: " + string.Join(", ", db.GetTableNames()));
    foreach (SQLiteField field in db.GetColumns("People"))
        Console.WriteLine("  " + field.Name + " " + field.Type);

    Report(db.Execute(new ScoresView().CreationSQL()));
    Console.WriteLine("Views: " + string.Join(", ", db.GetViewNames()));
}
return 0;

// The caller's part that the library asks for: a view's SELECT.
class ScoresView : SQLiteView
{
    /// <summary>
    /// The base constructor takes the view name that CreationSQL writes ahead of this class's
    /// SELECT.
    /// </summary>
    public ScoresView() : base("HighScores") { }

    protected override string GetSQL()
    {
        return "SELECT Name, Score FROM People WHERE Score > 50";
    }
}
