/*
 * Links one assembly line type to one group and carries that pair's time and material multipliers,
 * read from a row.
 */
namespace Eve.Data
{
	/// <summary>
	/// Specifies the Time and Material multipliers of an assembly line by group.
	/// </summary>
	public class AssemblyLineTypeGroupDetail : EveAssociation<AssemblyLineType, Group>
	{
		private double timeMultiplier;

		private double materialMultiplier;

		public AssemblyLineType AssemblyLineType
		{
			 get { return From; }
		}

		public Group Group
		{
			 get { return To; }
		}

		internal AssemblyLineTypeGroupDetail(DbDataRow dr) : base(dr.Database, new AssemblyLineType(dr.Database, (int)dr["assemblyLineTypeID"]), new Group(dr.Database, (int)dr["groupID"]))
		{
			Fill(dr);
		}

		/// <summary>
		/// Reuses the caller's line type instead of building a new one from assemblyLineTypeID;
		/// only the group is created from the row.
		/// </summary>
		internal AssemblyLineTypeGroupDetail(DbDataRow dr, AssemblyLineType type) : base(dr.Database, type, new Group(dr.Database, (int)dr["groupID"]))
		{
			Fill(dr);
		}

		private void Fill(DbDataRow dr)
		{
			timeMultiplier = (double)dr["timeMultiplier"];
			materialMultiplier = (double)dr["materialMultiplier"];
		}
	}
}
