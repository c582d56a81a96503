/*
 * SQL Server form of Database, using System.Data.SqlClient and one SqlConnection per instance.
 * OpenConnection reuses that connection. It replaces the connection when the connection string
 * changes and reopens it when it is closed or broken. The adapter and command factories both go
 * through it, so every query runs on that one connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Eve.Data
{
    internal class GenericSQLDatabase : Database
    {
        private SqlConnection conn;

        public GenericSQLDatabase()
            : base(DatabaseType.GenericSQL)
        {
        }

        public override bool TableExists(string table)
        {
            // Single quotes are doubled so the name fits inside the quoted literal; o'k becomes
            // o''k. A null table name searches for an empty name.
            string name = (table == null) ? "" : table.Replace("'", "''");
            // The batch selects 1 or 0, which DbObject's bool conversion turns into true or false.
            return (bool)ExecuteScalar("IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME='" + name + "') SELECT 1 ELSE SELECT 0");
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
                conn = new SqlConnection(connectionString);

            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken)
                conn.Open();

            return conn;
        }

        protected override IDbDataAdapter GetDataAdapter(string query, string connectionString)
        {
            return new SqlDataAdapter(query, (SqlConnection)OpenConnection(connectionString));
        }

        protected override IDbCommand GetCommand(string query, string connectionString)
        {
            return new SqlCommand(query, (SqlConnection)OpenConnection(connectionString));
        }

        #endregion
    }
}
