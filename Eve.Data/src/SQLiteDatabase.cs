/*
 * SQLite form of Database, built on System.Data.SQLite with one cached SQLiteConnection per
 * instance. The connection is replaced when the connection string differs and reopened when it is
 * closed or broken. The adapter and command factories both obtain it through OpenConnection.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Eve.Data
{
    internal class SQLiteDatabase : Database
    {
        private SQLiteConnection conn;

        public SQLiteDatabase()
            : base(DatabaseType.SQLite)
        {
        }

        public override bool TableExists(string table)
        {
            string name = (table == null) ? "" : table.Replace("'", "''");
            // COUNT gives 0 or 1 for a table name, and DbObject's bool conversion turns the count
            // into false or true. Quotes in the name are doubled first, so o'k is searched as
            // o''k.
            return (bool)ExecuteScalar("SELECT COUNT(name) FROM sqlite_master WHERE type='table' AND name='" + name + "'");
        }

        #region Overriden functions

        protected override IDbConnection OpenConnection(string connectionString)
        {
            if (conn != null && conn.ConnectionString != connectionString)
            {
                conn.Close();
                conn = null;
            }

            if (conn == null)
                conn = new SQLiteConnection(connectionString);

            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken)
                conn.Open();

            return conn;
        }

        protected override IDbDataAdapter GetDataAdapter(string query, string connectionString)
        {
            return new SQLiteDataAdapter(query, (SQLiteConnection)OpenConnection(connectionString));
        }

        protected override IDbCommand GetCommand(string query, string connectionString)
        {
            return new SQLiteCommand(query, (SQLiteConnection)OpenConnection(connectionString));
        }

        #endregion
    }
}
