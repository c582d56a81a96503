/*
 * Reads a measurement unit row into its name, display name and description, from a supplied row or
 * by a unitID lookup in eveUnits.
 */
namespace Eve.Data
{
	public class Unit : EveProperty
	{
		private string unitName;
		private string displayName;
		private string description;

		public string Name
		{
			get { return unitName; }
		}

		public string DisplayName
		{
			get { return displayName; }
		}

		public string Description
		{
			get { return description; }
		}

		internal Unit( DbDataRow dr )
			: base( dr.Database, EvePropertyType.Unit, (int)dr["unitID"] )
		{
			Fill( dr );
		}

		/// <summary>
		/// Loads its own row by id, so callers need only the number.
		/// </summary>
		internal Unit( Database db, int id )
			: base( db, EvePropertyType.Unit, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM eveUnits WHERE unitID=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			unitName = (string)dr["unitName"];
			displayName = (string)dr["displayName"];
			description = (string)dr["description"];
		}
	}
}
