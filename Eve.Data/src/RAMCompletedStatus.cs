/*
 * Maps a completed-status number to its text and description from ramCompletedStatuses, either
 * from a given row or by lookup.
 */
namespace Eve.Data
{
	public class RAMCompletedStatus : EveProperty
	{
		private string completedStatusText;
		private string description;

		public string Text
		{
			get { return completedStatusText; }
		}

		public string Description
		{
			get { return description; }
		}

		/// <summary>
		/// The id is read from the completedStatus column itself rather than a column ending in ID.
		/// </summary>
		internal RAMCompletedStatus( DbDataRow dr )
			: base( dr.Database, EvePropertyType.RAMCompletedStatus, (int)dr["completedStatus"] )
		{
			Fill( dr );
		}

		internal RAMCompletedStatus( Database db, int id )
			: base( db, EvePropertyType.RAMCompletedStatus, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM ramCompletedStatuses WHERE completedStatus=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			completedStatusText = (string)dr["completedStatusText"];
			description = (string)dr["description"];
		}
	}
}
