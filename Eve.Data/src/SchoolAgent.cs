/*
 * Ties a School to an agent slot number taken from agentIndex, and resolves the Agent from the
 * row's id only when asked.
 */
namespace Eve.Data
{
	public class SchoolAgent : EveAssociation<School, int>
	{
		private int agentId;
		private Agent agent;

		public School School
		{
			get { return From; }
		}

		public int Index
		{
			get { return To; }
		}

		/// <summary>
		/// Built on the first read from agentId and reused after that.
		/// </summary>
		public Agent Agent
		{
			get
			{
				if( agent == null )
				{
					agent = new Agent( db, agentId );
				}

				return agent;
			}
		}

		internal SchoolAgent( DbDataRow dr )
			: base( dr.Database, new School( dr.Database, (int)dr["schoolID"] ), (int)dr["agentIndex"] )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			agentId = (int)dr["agentId"];
		}
	}
}
