/*
 * Declares the managed side of the SQLite C interface: result-code, index-operator and
 * text-encoding enums, structs laid out in the same order as the engine's virtual-table records,
 * and static P/Invoke entry points into sqlite3.dll. Nothing here holds state. Most calls take a
 * raw connection, statement, function-context or value pointer that an earlier call returned, so
 * the usual order is open, prepare, bind, step, read columns, then close. Strings going in are
 * marshalled as UTF-8 or UTF-16. Strings and buffers coming back arrive as raw pointers, which the
 * caller copies out before the engine reuses or frees them.
 */
using System;
using System.Runtime.InteropServices;

namespace SQLControl
{
    /// <summary>
    /// Internal, so only code in this assembly can reach these raw entry points.
    /// </summary>
    internal class SQLiteHeaders
    {
        /// <summary>
        /// Result codes returned as this enum by open, close, prepare, exec, get_table and step, so
        /// callers compare against named values without a cast. Values 1 to 26 are failures. 100
        /// and 101 are not errors but the two outcomes of stepping a statement: a read loop
        /// continues while it gets SQLITE_ROW and stops cleanly on SQLITE_DONE.
        /// </summary>
        public enum SQLITE_ERROR_CODE : int
        {
            SQLITE_OK = 0, /* Successful result */

            /* beginning-of-error-codes */
            SQLITE_ERROR = 1,   /* SQL error or missing database */
            SQLITE_INTERNAL = 2,    /* Internal logic error in SQLite */
            SQLITE_PERM = 3,    /* Access permission denied */
            SQLITE_ABORT = 4,   /* Callback routine requested an abort */
            SQLITE_BUSY = 5,    /* The database file is locked */
            SQLITE_LOCKED = 6,  /* A table in the database is locked */
            SQLITE_NOMEM = 7,   /* A malloc() failed */
            SQLITE_READONLY = 8,    /* Attempt to write a readonly database */
            SQLITE_INTERRUPT = 9,   /* Operation terminated by sqlite3_interrupt()*/
            SQLITE_IOERR = 10,  /* Some kind of disk I/O error occurred */
            SQLITE_CORRUPT = 11,    /* The database disk image is malformed */
            SQLITE_NOTFOUND = 12,   /* Unknown opcode in sqlite3_file_control() */
            SQLITE_FULL = 13,   /* Insertion failed because database is full */
            SQLITE_CANTOPEN = 14,   /* Unable to open the database file */
            SQLITE_PROTOCOL = 15,   /* Database lock protocol error */
            SQLITE_EMPTY = 16,  /* Database is empty */
            SQLITE_SCHEMA = 17, /* The database schema changed */
            SQLITE_TOOBIG = 18, /* String or BLOB exceeds size limit */
            SQLITE_CONSTRAINT = 19, /* Abort due to constraint violation */
            SQLITE_MISMATCH = 20,   /* Data type mismatch */
            SQLITE_MISUSE = 21, /* Library used incorrectly */
            SQLITE_NOLFS = 22,  /* Uses OS features not supported on host */
            SQLITE_AUTH = 23,   /* Authorization denied */
            SQLITE_FORMAT = 24, /* Auxiliary database format error */
            SQLITE_RANGE = 25,  /* 2nd parameter to sqlite3_bind out of range */
            SQLITE_NOTADB = 26, /* File opened that is not a database file */
            SQLITE_ROW = 100,   /* sqlite3_step() has another row ready */
            SQLITE_DONE = 101   /* sqlite3_step() has finished executing */
        }

        /// <summary>
        /// Operator codes found in the op byte of sqlite3_index_constraint during planning. Each is
        /// a distinct power of two and the largest is 64, so all of them fit the byte field. For
        /// example, op 8 means the query compared a column with &lt;= value.
        /// </summary>
        public enum SQLITE_INDEX : int
        {
            SQLITE_INDEX_CONSTRAINT_EQ = 2,
            SQLITE_INDEX_CONSTRAINT_GT = 4,
            SQLITE_INDEX_CONSTRAINT_LE = 8,
            SQLITE_INDEX_CONSTRAINT_LT = 16,
            SQLITE_INDEX_CONSTRAINT_GE = 32,
            SQLITE_INDEX_CONSTRAINT_MATCH = 64
        }

        /// <summary>
        /// Encodings passed as the eTextRep int of create_function and create_collation. They name
        /// the form in which the engine hands string arguments to the callback. SQLITE_UTF8 matches
        /// the UTF-8 marshalling used for names in this class.
        /// </summary>
        public enum SQLITE_TEXT : int
        {
            SQLITE_UTF8 = 1,
            SQLITE_UTF16LE = 2,
            SQLITE_UTF16BE = 3,
            SQLITE_UTF16 = 4,
            SQLITE_ANY = 5,
            SQLITE_UTF16_ALIGNED = 8
        }

        /// <summary>
        /// One WHERE term offered to a virtual table's planner, with entries stored back to back at
        /// aConstraint. Under sequential layout an entry is 4 + 1 + 1 + 2 padding + 4 = 12 bytes,
        /// so entry k starts at aConstraint + 12 * k; read entries using Marshal.SizeOf rather than
        /// a fixed constant. iColumn -1 stands for the rowid.
        /// </summary>
        [StructLayout(LayoutKind.Sequential), Serializable]
        public struct sqlite3_index_constraint
        {
            public int iColumn;
            public Byte op;
            public Byte usable;
            public int iTermOffset;
        }

        /// <summary>
        /// The planner's answer for the constraint at the same index in aConstraint. A positive
        /// argvIndex asks for that term's value as filter argument argvIndex, and a nonzero omit
        /// lets the engine skip rechecking the term. It has no access modifier, so it is private to
        /// this class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential), Serializable]
        struct sqlite3_index_constraint_usage
        {
            public int argvIndex;
            public Byte omit;
        }

        /// <summary>
        /// Mirrors the record passed to a best-index callback. The count and array fields are
        /// inputs set by the engine; the fields from aConstraintUsage on are outputs that the
        /// callback writes before it returns. Read and write the record through its pointer with
        /// Marshal.PtrToStructure and Marshal.StructureToPtr, because the engine reads the outputs
        /// from its own memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential), Serializable]
        public struct sqlite3_index_info
        {
            public int nConstraint;
            public IntPtr aConstraint;

            public int nOrderBy;
            public IntPtr aOrderBy;

            /// <summary>
            /// Engine-owned array that runs parallel to aConstraint; fill it in place rather than
            /// replacing the pointer.
            /// </summary>
            public IntPtr aConstraintUsage;

            /// <summary>
            /// idxNum and idxStr come back unchanged in the filter call, which is how the chosen
            /// plan travels from planning to scanning.
            /// </summary>
            public int idxNum;
            public IntPtr idxStr;
            /// <summary>
            /// A nonzero value makes the engine release idxStr with sqlite3_free, so idxStr must
            /// then come from sqlite3_malloc.
            /// </summary>
            public int needToFreeIdxStr;
            /// <summary>
            /// A nonzero value claims the rows already come out in aOrderBy order, which lets the
            /// engine skip its own sort.
            /// </summary>
            public int orderByConsumed;
            /// <summary>
            /// Relative cost compared across candidate plans; the lower cost wins.
            /// </summary>
            public double estimatedCost;
        }

        /// <summary>
        /// One ORDER BY term, stored at aOrderBy with nOrderBy entries. An int plus a byte pads to
        /// 8 bytes per entry, and desc is nonzero for a descending sort.
        /// </summary>
        [StructLayout(LayoutKind.Sequential), Serializable]
        public struct sqlite3_index_orderby
        {
            public int iColumn;
            public Byte desc;
        }

        /// <summary>
        /// Must sit at the start of any larger table record an implementation allocates, because
        /// the engine reads these fields through that same pointer. An implementation's own state
        /// goes after them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential), Serializable]
        public struct sqlite3_vtab
        {
            public IntPtr pModule;
            public int nRef;
            public string szErrMsg;

        }

        /// <summary>
        /// Start of a cursor record; pVtab points back to the table the cursor scans. As with the
        /// table record, the cursor's own state follows this field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential), Serializable]
        public struct sqlite3_vtab_cursor
        {
            public IntPtr pVtab;
        }

        /// <summary>
        /// Private, so the class cannot be instantiated; its members are reached only through the
        /// type name.
        /// </summary>
        private SQLiteHeaders()
        {
        }

        /// <summary>
        /// UnmanagedType.LPUTF8Str, which netstandard2.0 does not name. Strings marked with it reach
        /// the engine as the UTF-8 it reads, not in the ANSI code page.
        /// </summary>
        private const UnmanagedType Utf8 = (UnmanagedType)48;

        /// <summary>
        /// Gives per-group aggregate memory. The first call with a positive nBytes allocates a
        /// zeroed block, and later calls in the same group return that same block. Step callbacks
        /// therefore accumulate there, and the final callback reads the total.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_aggregate_context")]
        public static extern IntPtr sqlite3_aggregate_context(IntPtr context, int nBytes);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_aggregate_count")]
        public static extern int sqlite3_aggregate_count(IntPtr context);
        /// <summary>
        /// Registers entryPoint to run on each connection opened afterwards. A delegate turned into
        /// this pointer must stay referenced for as long as it can be called.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_auto_extension")]
        public static extern int sqlite3_auto_extension(IntPtr entryPoint);
        /// <summary>
        /// Bind calls use 1-based parameter indexes, so the first ? is i = 1. They return 0 on
        /// success and are made after prepare or reset and before step.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_double")]
        public static extern int sqlite3_bind_double(IntPtr stmt, int i, double val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_int")]
        public static extern int sqlite3_bind_int(IntPtr stmt, int i, int val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_int64")]
        public static extern int sqlite3_bind_int64(IntPtr stmt, int i, long val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_null")]
        public static extern int sqlite3_bind_null(IntPtr stmt, int i);
        /// <summary>
        /// Highest parameter index in the statement, which is the upper bound for i in the bind
        /// calls.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_parameter_count")]
        public static extern int sqlite3_bind_parameter_count(IntPtr stmt);
        /// <summary>
        /// Returns an engine-owned UTF-8 pointer such as :name, or zero for a nameless ? parameter.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_parameter_name")]
        public static extern IntPtr sqlite3_bind_parameter_name(IntPtr stmt, int i);
        /// <summary>
        /// The name must include its prefix character; a result of 0 means there is no such
        /// parameter.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_parameter_index")]
        public static extern int sqlite3_bind_parameter_index(IntPtr stmt, [MarshalAs(Utf8)] string name);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_bind_value")]
        public static extern int sqlite3_bind_value(IntPtr stmt, int i, IntPtr val);
        /// <summary>
        /// Counts rows changed by the latest INSERT, UPDATE or DELETE; sqlite3_total_changes counts
        /// all changes since the connection opened.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_changes")]
        public static extern int sqlite3_changes(IntPtr sq3);
        /// <summary>
        /// Sets every parameter back to NULL but does not reset the statement.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_clear_bindings")]
        public static extern int sqlite3_clear_bindings(IntPtr stmt);
        /// <summary>
        /// Fails with SQLITE_BUSY while statements on the connection are still unfinalized.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_close")]
        public static extern SQLITE_ERROR_CODE sqlite3_close(IntPtr sq3);
        /// <summary>
        /// func is called when a statement names a collation the connection lacks, so the caller
        /// can register it on demand.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_collation_needed")]
        public static extern int sqlite3_collation_needed(IntPtr sq3, IntPtr vp, IntPtr func);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_collation_needed16")]
        public static extern int sqlite3_collation_needed16(IntPtr sq3, IntPtr vp, IntPtr func);
        /// <summary>
        /// The pointer is valid only until the next step, reset or finalize. Call it before
        /// sqlite3_column_bytes, then copy that many bytes out with Marshal.Copy. Column indexes
        /// are 0-based, unlike bind indexes.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_blob")]
        public static extern IntPtr sqlite3_column_blob(IntPtr stmt, int iCol);
        /// <summary>
        /// Byte length as UTF-8 or blob; a text value of three two-byte characters gives 6.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_bytes")]
        public static extern int sqlite3_column_bytes(IntPtr stmt, int iCol);
        /// <summary>
        /// Byte length of the UTF-16 form; pair it with sqlite3_column_text16.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_bytes16")]
        public static extern int sqlite3_column_bytes16(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_count")]
        public static extern int sqlite3_column_count(IntPtr stmt, int iCol);
        /// <summary>
        /// The declared type from the table definition, or zero when the column is an expression.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_decltype")]
        public static extern IntPtr sqlite3_column_decltype(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_decltype16")]
        public static extern IntPtr sqlite3_column_decltype16(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_double")]
        public static extern double sqlite3_column_double(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_hook")]
        public static extern int sqlite3_column_hook(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_int")]
        public static extern int sqlite3_column_int(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_int64")]
        public static extern long sqlite3_column_int64(IntPtr stmt, int iCol);
        /// <summary>
        /// Returns an engine-owned pointer that must be copied into a managed string before the
        /// statement is finalized.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_name")]
        public static extern IntPtr sqlite3_column_name(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_name16")]
        public static extern IntPtr sqlite3_column_name16(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_numeric_type")]
        public static extern int sqlite3_column_numeric_type(IntPtr stmt, int iCol);
        /// <summary>
        /// Returns a UTF-8 pointer. Decode it using the length from sqlite3_column_bytes, because
        /// stored text may contain a NUL before its end.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_text")]
        public static extern IntPtr sqlite3_column_text(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_text16")]
        public static extern IntPtr sqlite3_column_text16(IntPtr stmt, int iCol);
        /// <summary>
        /// The value's storage class: 1 integer, 2 float, 3 text, 4 blob, 5 null. Check it before
        /// choosing an accessor, because the accessors convert silently; for example,
        /// sqlite3_column_int on a NULL yields 0.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_type")]
        public static extern int sqlite3_column_type(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_column_value")]
        public static extern IntPtr sqlite3_column_value(IntPtr stmt, int iCol);
        /// <summary>
        /// func runs before each commit, and a nonzero return turns the commit into a rollback. The
        /// previous hook's argument is returned; the rollback and update hooks follow the same
        /// pattern.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_commit_hook")]
        public static extern IntPtr sqlite3_commit_hook(IntPtr sq3, IntPtr func, IntPtr arg);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_complete")]
        public static extern IntPtr sqlite3_complete(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_complete16")]
        public static extern IntPtr sqlite3_complete16(IntPtr stmt, int iCol);
        /// <summary>
        /// The comparison callback must stay valid for as long as the connection may use the
        /// collation.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_create_collation")]
        public static extern int sqlite3_create_collation(IntPtr sq3, [MarshalAs(Utf8)] string name, int eTextRep, IntPtr arg, IntPtr func);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_create_collation16")]
        public static extern int sqlite3_create_collation16(IntPtr sq3, IntPtr name, int eTextRep, IntPtr arg, IntPtr func);
        /// <summary>
        /// Pass func for a scalar function, or step and final with func set to zero for an
        /// aggregate. An nArg of -1 accepts any argument count. eTextRep takes a SQLITE_TEXT value,
        /// and arg is read back inside the callbacks through sqlite3_user_data.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_create_function")]
        public static extern int sqlite3_create_function(IntPtr sq3, [MarshalAs(Utf8)] string name, int nArg, int eTextRep, IntPtr arg, IntPtr func, IntPtr step, IntPtr final);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_create_function16")]
        public static extern int sqlite3_create_function16(IntPtr sq3, IntPtr name, int nArg, int eTextRep, IntPtr arg, IntPtr func, IntPtr step, IntPtr final);
        /// <summary>
        /// module points to the record of module callbacks, which must stay allocated for as long
        /// as the connection uses it.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_create_module")]
        public static extern int sqlite3_create_module(IntPtr sq3, [MarshalAs(Utf8)] string name, IntPtr module, IntPtr arg);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_data_count")]
        public static extern IntPtr sqlite3_data_count(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_db_handle")]
        public static extern IntPtr sqlite3_db_handle(IntPtr stmt, int iCol);
        /// <summary>
        /// Called from a module's create or connect callback to give the table's columns as a
        /// CREATE TABLE statement.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_declare_vtab")]
        public static extern int sqlite3_declare_vtab(IntPtr sq3, [MarshalAs(Utf8)] string sql);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_enable_load_extension")]
        public static extern IntPtr sqlite3_enable_load_extension(IntPtr stmt, int iCol);
        /// <summary>
        /// Process-wide switch that affects only connections opened afterwards.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_enable_shared_cache")]
        public static extern int sqlite3_enable_shared_cache(int enable);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_errcode")]
        public static extern IntPtr sqlite3_errcode(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_errmsg")]
        public static extern IntPtr sqlite3_errmsg(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_errmsg16")]
        public static extern IntPtr sqlite3_errmsg16(IntPtr stmt, int iCol);
        /// <summary>
        /// Runs each statement in sql, calling callback for every result row when callback is
        /// nonzero. On failure, errmsg receives an engine-allocated UTF-8 message; copy it, then
        /// free it with sqlite3_free. Starting errmsg at null means an unchanged pointer signals
        /// that there is no message.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_exec")]
        public static unsafe extern SQLITE_ERROR_CODE sqlite3_exec(IntPtr sq3, [MarshalAs(Utf8)] string sql, IntPtr callback, IntPtr callbackArg, ref sbyte* errmsg);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_expired")]
        public static extern IntPtr sqlite3_expired(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_extended_result_codes")]
        public static extern IntPtr sqlite3_extended_result_codes(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_finalize")]
        public static extern IntPtr sqlite3_finalize(IntPtr stmt, int iCol);
        /// <summary>
        /// Releases memory the engine allocated, such as error messages and sqlite3_malloc blocks.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_free")]
        public static unsafe extern void sqlite3_free(/* char * */ void* arg);
        /// <summary>
        /// Releases the whole sqlite3_get_table result in one call.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_free_table")]
        public static unsafe extern void sqlite3_free_table(/* char ** */ sbyte** arg);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_get_autocommit")]
        public static extern IntPtr sqlite3_get_autocommit(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_get_auxdata")]
        public static extern IntPtr sqlite3_get_auxdata(IntPtr stmt, int iCol);
        /// <summary>
        /// Returns a flat array of (rows + 1) * cols string pointers whose first row holds the
        /// column names. With 2 rows and 3 columns the array has 9 entries, and data row r, column
        /// c is at (r + 1) * 3 + c, so row 1, column 2 is entry 8. NULL values appear as null
        /// pointers.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_get_table")]
        public static unsafe extern SQLITE_ERROR_CODE sqlite3_get_table(IntPtr sq3, [MarshalAs(Utf8)] string sql, ref sbyte** result, ref int rows, ref int cols, ref sbyte* errmsg);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_global_recover")]
        public static extern IntPtr sqlite3_global_recover(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_interrupt")]
        public static extern IntPtr sqlite3_interrupt(IntPtr stmt, int iCol);
        /// <summary>
        /// The latest inserted rowid is 64-bit, hence long.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_last_insert_rowid")]
        public static extern long sqlite3_last_insert_rowid(IntPtr sq3);
        /// <summary>
        /// The returned string belongs to the engine. It comes back as a pointer so that the
        /// marshaller does not free it, and must be copied, not freed, by the caller.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_libversion")]
        public static extern IntPtr sqlite3_libversion();
        /// <summary>
        /// The version is encoded as major * 1000000 + minor * 1000 + patch, so versions compare as
        /// plain integers.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_libversion_number")]
        public static extern int sqlite3_libversion_number();
        /// <summary>
        /// When proc is null, the library's default entry point runs. errmsg is handled as in
        /// sqlite3_exec, and extension loading has to be enabled on the connection first.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_load_extension")]
        public static unsafe extern int sqlite3_load_extension(IntPtr sq3, [MarshalAs(Utf8)] string file, [MarshalAs(Utf8)] string proc, ref sbyte* errmsg);
        /// <summary>
        /// Blocks the engine later frees, such as idxStr, come from here. Returns zero when the
        /// allocation fails.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_malloc")]
        public static extern IntPtr sqlite3_malloc(int size);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_mprintf")]
        public static extern IntPtr sqlite3_mprintf(IntPtr stmt, int iCol);
        /// <summary>
        /// The handle can be written even when opening fails, so a non-OK result may still leave a
        /// handle that needs sqlite3_close.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_open")]
        public static extern SQLITE_ERROR_CODE sqlite3_open([MarshalAs(Utf8)] string name, ref IntPtr ppsql3db);
        /// <summary>
        /// name must point to a NUL-terminated UTF-16 string, for example one from
        /// Marshal.StringToHGlobalUni, which the caller frees after the call.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_open16")]
        public static extern SQLITE_ERROR_CODE sqlite3_open16(IntPtr name, ref IntPtr ppsql3db);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_overload_function")]
        public static extern int sqlite3_overload_function(IntPtr sq3, [MarshalAs(Utf8)] string name, int nArg);
        /// <summary>
        /// A negative nByte makes the engine read up to the terminator the marshaller appends; pass
        /// IntPtr.Zero as tail to ignore any remaining SQL. For empty or comment-only SQL, stmt
        /// comes back as zero.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_prepare")]
        public static extern SQLITE_ERROR_CODE sqlite3_prepare(IntPtr sq3, [MarshalAs(Utf8)] string sql, int nByte, out IntPtr stmt, IntPtr tail);
        /// <summary>
        /// nByte counts bytes rather than characters, so "abc" is 6.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_prepare16")]
        public static extern SQLITE_ERROR_CODE sqlite3_prepare16(IntPtr sq3, [MarshalAs(UnmanagedType.LPWStr)] string sql, int nByte, out IntPtr stmt, IntPtr tail);
        /// <summary>
        /// The v2 forms re-prepare the statement after a schema change, and step then reports the
        /// specific error code.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_prepare_v2")]
        public static extern SQLITE_ERROR_CODE sqlite3_prepare_v2(IntPtr sq3, [MarshalAs(Utf8)] string sql, int nByte, out IntPtr stmt, IntPtr tail);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_prepare16_v2")]
        public static extern SQLITE_ERROR_CODE sqlite3_prepare16_v2(IntPtr sq3, [MarshalAs(UnmanagedType.LPWStr)] string sql, int nByte, out IntPtr stmt, IntPtr tail);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_profile")]
        public static extern IntPtr sqlite3_profile(IntPtr sq3, IntPtr func, IntPtr arg);
        /// <summary>
        /// func runs roughly every nOps virtual machine instructions, and a nonzero return
        /// interrupts the statement. An nOps below 1 turns the handler off.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_progress_handler")]
        public static extern void sqlite3_progress_handler(IntPtr sq3, int nOps, IntPtr func, IntPtr arg);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_realloc")]
        public static extern IntPtr sqlite3_realloc(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_reset")]
        public static extern IntPtr sqlite3_reset(IntPtr stmt, int iCol);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_reset_auto_extension")]
        public static extern IntPtr sqlite3_reset_auto_extension(IntPtr stmt, int iCol);
        /// <summary>
        /// Result setters are called inside a function callback with its context. i is a byte
        /// length, and f tells the engine whether to copy the buffer or free it later.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_blob")]
        public static extern void sqlite3_result_blob(IntPtr ctxt, IntPtr vp, int i, IntPtr f);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_double")]
        public static extern void sqlite3_result_double(IntPtr ctxt, double val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_error")]
        public static extern void sqlite3_result_error(IntPtr ctxt, [MarshalAs(Utf8)] string s, int i);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_error16")]
        public static extern void sqlite3_result_error16(IntPtr ctxt, IntPtr vp, int i);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_int")]
        public static extern void sqlite3_result_int(IntPtr ctxt, int val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_int64")]
        public static extern void sqlite3_result_int64(IntPtr ctxt, long val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_null")]
        public static extern void sqlite3_result_null(IntPtr ctxt);
        /// <summary>
        /// The marshalled UTF-8 buffer is released when the call returns, so f has to make the
        /// engine take its own copy. i counts UTF-8 bytes, so "é" is 2; -1 reads up to the
        /// terminator.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_text")]
        public static extern void sqlite3_result_text(IntPtr ctxt, [MarshalAs(Utf8)] string val, int i, IntPtr f);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_text16")]
        public static extern void sqlite3_result_text16(IntPtr ctxt, IntPtr val, int i, IntPtr f);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_text16le")]
        public static extern void sqlite3_result_text16le(IntPtr ctxt, IntPtr val, int i, IntPtr f);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_text16be")]
        public static extern void sqlite3_result_text16be(IntPtr ctxt, IntPtr val, int i, IntPtr f);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_result_value")]
        public static extern void sqlite3_result_value(IntPtr ctxt, IntPtr val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_rollback_hook")]
        public static extern IntPtr sqlite3_rollback_hook(IntPtr sq3, IntPtr func, IntPtr arg);
        /// <summary>
        /// func is consulted while statements are prepared and decides whether each access is
        /// allowed.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_set_authorizer")]
        public static extern int sqlite3_set_authorizer(IntPtr sq3, IntPtr func, IntPtr arg);
        /// <summary>
        /// f releases val when the engine drops it.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_set_auxdata")]
        public static extern void sqlite3_set_auxdata(IntPtr ctxt, int i, IntPtr val, IntPtr f);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_sleep")]
        public static extern void sqlite3_sleep(IntPtr ctxt, IntPtr val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_snprintf")]
        public static extern IntPtr sqlite3_snprintf(int n, IntPtr buf, [MarshalAs(Utf8)] string format);
        /// <summary>
        /// SQLITE_ROW means the column accessors now apply to that row. After SQLITE_DONE or an
        /// error, the statement needs a reset before it can step again.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_step")]
        public static extern SQLITE_ERROR_CODE sqlite3_step(IntPtr stmt);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_thread_cleanup")]
        public static extern void sqlite3_thread_cleanup(IntPtr ctxt, IntPtr val);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_total_changes")]
        public static extern int sqlite3_total_changes(IntPtr sq3);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_trace")]
        public static extern IntPtr sqlite3_trace(IntPtr sq3, IntPtr func, IntPtr arg);
        /// <summary>
        /// Both statements must have the same parameter count.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_transfer_bindings")]
        public static extern int sqlite3_transfer_bindings(IntPtr stmt, IntPtr toStmt);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_update_hook")]
        public static extern IntPtr sqlite3_update_hook(IntPtr sq3, IntPtr func, IntPtr arg);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_user_data")]
        public static extern IntPtr sqlite3_user_data(IntPtr ctxt);
        /// <summary>
        /// Value accessors read function arguments as column accessors read columns. Call the blob
        /// or text accessor before sqlite3_value_bytes, and use sqlite3_value_type to choose the
        /// accessor.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_blob")]
        public static extern IntPtr sqlite3_value_blob(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_bytes")]
        public static extern int sqlite3_value_bytes(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_bytes16")]
        public static extern int sqlite3_value_bytes16(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_double")]
        public static extern double sqlite3_value_double(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_int")]
        public static extern int sqlite3_value_int(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_int64")]
        public static extern long sqlite3_value_int64(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_text16")]
        public static extern IntPtr sqlite3_value_text16(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_text16le")]
        public static extern IntPtr sqlite3_value_text16le(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_text16be")]
        public static extern IntPtr sqlite3_value_text16be(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_type")]
        public static extern int sqlite3_value_type(IntPtr value);
        /// <summary>
        /// Converts numeric-looking text first, which can change the value's type.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_value_numeric_type")]
        public static extern int sqlite3_value_numeric_type(IntPtr value);
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_vm_print")]
        public static extern int sqlite3_vm_print(IntPtr value);
    }
}
