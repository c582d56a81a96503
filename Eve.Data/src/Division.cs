/*
 * Reads an NPC division row into a name, a description and a leader type string, either from a row
 * already read or by looking it up by id.
 */
namespace Eve.Data
{
	public class Division : EveProperty
	{
		private string divisionName;
		private string description;
		private string leaderType;

		public string Name
		{
			get { return divisionName; }
		}

		public string Description
		{
			get { return description; }
		}

		public string Leader
		{
			get { return leaderType; }
		}

		internal Division( DbDataRow dr )
			: base( dr.Database, EvePropertyType.Division, (int)dr["divisionID"] )
		{
			Fill( dr );
		}

		/// <summary>
		/// Queries crpNPCDivisions for the id and fills the fields from the single row returned.
		/// </summary>
		internal Division( Database db, int id )
			: base( db, EvePropertyType.Division, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM crpNPCDivisions WHERE divisionID=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			divisionName = (string)dr["divisionName"];
			description = (string)dr["description"];
			leaderType = (string)dr["leaderType"];
		}
	}
}
