/*
 * Base for the provider-specific databases: it keeps the connection string and the database kind,
 * and turns queries into DbDataRow collections, scalar DbObjects or affected-row counts.
 * Subclasses supply only the connection, the data adapter and the command, and every Execute
 * method asks for one of these with the current connection string. Create picks the subclass from
 * the DatabaseType and sets its connection string. Update runs a script line by line and passes
 * statement failures to the OnUpdateException handlers, whose answer decides whether the script
 * stops.
 */
using System;
using System.Data;

namespace Eve.Data
{
    internal abstract class Database
    {
        private string connectionString;
        private DatabaseType type;

        #region Properties

        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        public DatabaseType Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Opens or reuses a connection just to read its database name; a null, closed or broken
        /// connection gives an empty string.
        /// </summary>
        public string Name
        {
            get
            {
                IDbConnection conn = OpenConnection(connectionString);

                if (conn == null || conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken)
                    return "";

                return conn.Database;
            }
        }

        #endregion

        #region Events and Delegation

        public event UpdateExceptionHandler OnUpdateException;

        /// <summary>
        /// Without subscribers this returns false, so Update skips the failing statement and
        /// carries on.
        /// </summary>
        internal bool UpdateException(string query, Exception e)
        {
            if (OnUpdateException != null)
                return OnUpdateException(query, e);
            return false;
        }

        #endregion

        #region Constructors

        internal Database(DatabaseType type)
        {
            this.type = type;
            connectionString = "";
        }

        #endregion

        #region Database Functions

        /// <summary>
        /// Limits the query to one row in the provider's syntax. For MySQL and SQLite, "SELECT *
        /// FROM invFlags WHERE flagID=5" gains " LIMIT 1"; for the other kinds it becomes "SELECT
        /// TOP 1 * FROM invFlags WHERE flagID=5". Returns null when no row comes back.
        /// </summary>
        public DbDataRow ExecuteSingle(string query)
        {
            string q = query;
            if (type == DatabaseType.MySQL || type == DatabaseType.SQLite)
                q += " LIMIT 1";
            else
                q = q.Replace("SELECT", "SELECT TOP 1");

            DbDataRowCollection drc = ExecuteQuery(q);
            if (drc != null && drc.Count > 0)
                return drc[0];

            return null;
        }

        /// <summary>
        /// Only the first result table is wrapped; a query that yields no table returns null rather
        /// than an empty collection.
        /// </summary>
        public DbDataRowCollection ExecuteQuery(string query)
        {
            DataSet ds = new DataSet();
            IDbDataAdapter adapter = GetDataAdapter(query, connectionString);
            adapter.Fill(ds);

            if (ds.Tables.Count == 0)
                return null;

            return new DbDataRowCollection(this, ds.Tables[0].Rows, ds.Tables[0].Columns);
        }

        public int ExecuteNonQuery(string query)
        {
            IDbCommand com = GetCommand(query, connectionString);
            return com.ExecuteNonQuery();
        }

        public DbObject ExecuteScalar(string query)
        {
            IDbCommand com = GetCommand(query, connectionString);
            return new DbObject(com.ExecuteScalar());
        }

        /// <summary>
        /// A type the switch does not handle returns null, and no connection string is set.
        /// </summary>
        public static Database Create(DatabaseType type, string connectionString)
        {
            Database db = null;

            switch (type)
            {
                case DatabaseType.SQLite:
                    db = new SQLiteDatabase();
                    break;
                case DatabaseType.MySQL:
                    db = new MySQLDatabase();
                    break;
                case DatabaseType.GenericSQL:
                    db = new GenericSQLDatabase();
                    break;
            }

            if (db != null)
            {
                db.connectionString = connectionString;
            }

            return db;
        }

        #endregion

        public abstract bool TableExists(string table);

        protected abstract IDbConnection OpenConnection(string connectionString);
        protected abstract IDbDataAdapter GetDataAdapter(string query, string connectionString);
        protected abstract IDbCommand GetCommand(string query, string connectionString);

        /// <summary>
        /// Each non-blank line is one whole statement, and lines starting with -- are skipped, so a
        /// script must keep every statement on a single line.
        /// </summary>
        public bool Update(System.IO.Stream s)
        {
            System.IO.StreamReader reader = new System.IO.StreamReader(s);
            try
            {
                String command;
                while ((command = reader.ReadLine()) != null)
                {
                    command = command.Trim();
                    if (command == "" || command.StartsWith("--"))
                        continue;

                    try
                    {
                        this.ExecuteNonQuery(command);
                    }
                    catch (Exception e)
                    {
                        // A handler that answers true stops the script and fails the update; an
                        // answer of false moves on to the next line.
                        if (this.UpdateException(command, e))
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A reading failure goes to the handler, with null as the query, and fails the
                // update.
                this.UpdateException(null, ex);
                return false;
            }

            return true;
        }
    }
}
