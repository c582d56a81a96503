/*
 * Represents one agent configuration row as an association from an Agent to a key string, read
 * from column k, carrying the text of column v as Value.
 */
namespace Eve.Data
{
	public class AgentConfig : EveAssociation<Agent, string>
	{
		private string v;

		public Agent Agent
		{
			get { return From; }
		}

		public string Key
		{
			get { return To; }
		}

		public string Value
		{
			get { return v; }
		}

		internal AgentConfig( DbDataRow dr )
			: base( dr.Database, new Agent( dr.Database, (int)dr["agentID"] ), (string)dr["k"] )
		{
			Fill( dr );
		}

		/// <summary>
		/// Takes an Agent the caller already holds instead of building a new one from agentID.
		/// </summary>
		internal AgentConfig( DbDataRow dr, Agent agent )
			: base( dr.Database, agent, (string)dr["k"] )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			v = (string)dr["v"];
		}
	}
}
