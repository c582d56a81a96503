/*
 * MySQL back end of Database. It keeps one MySqlConnection and hands it to every adapter and
 * command it creates, replacing it only when a different connection string arrives and reopening
 * it when closed or broken. TableExists asks INFORMATION_SCHEMA for a base table of the given name
 * in the schema named by Name, escaping both strings before putting them in the query.
 */
namespace Eve.Data
{
	internal class MySQLDatabase : Database
	{
		private MySql.Data.MySqlClient.MySqlConnection conn;

		public MySQLDatabase()
			: base( DatabaseType.MySQL )
		{
		}

		public override bool TableExists( string table )
		{
			return (bool)ExecuteScalar( "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME='" + EscapeLiteral( table ) + "' AND TABLE_SCHEMA='" + EscapeLiteral( Name ) + "'" );
		}

		/// <summary>
		/// Doubles each backslash and each single quote, so a\b's becomes a\\b''s; null comes back
		/// as null.
		/// </summary>
		private static string EscapeLiteral( string value )
		{
			if( value == null )
			{
				return null;
			}

			return value.Replace( "\\", "\\\\" ).Replace( "'", "''" );
		}

		protected override System.Data.IDbConnection OpenConnection( string connectionString )
		{
			// A changed connection string closes and drops the old connection so the new settings
			// take effect.
			if( conn != null && conn.ConnectionString != connectionString )
			{
				conn.Close();
				conn = null;
			}

			if( conn == null )
			{
				conn = new MySql.Data.MySqlClient.MySqlConnection( connectionString );
			}

			// An open connection is reused as it is; a closed or broken one is opened again before
			// use.
			if(( conn.State == System.Data.ConnectionState.Closed ) || ( conn.State == System.Data.ConnectionState.Broken ) )
			{
				conn.Open();
			}

			return conn;
		}

		/// <summary>
		/// Adapters and commands share the one connection, so they use whichever connection string
		/// was passed last.
		/// </summary>
		protected override System.Data.IDbDataAdapter GetDataAdapter( string query, string connectionString )
		{
			return new MySql.Data.MySqlClient.MySqlDataAdapter( query, (MySql.Data.MySqlClient.MySqlConnection)OpenConnection( connectionString ) );
		}

		protected override System.Data.IDbCommand GetCommand( string query, string connectionString )
		{
			return new MySql.Data.MySqlClient.MySqlCommand( query, (MySql.Data.MySqlClient.MySqlConnection)OpenConnection( connectionString ) );
		}
	}
}
