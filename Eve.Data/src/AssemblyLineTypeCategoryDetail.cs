/*
 * Holds one row pairing an assembly line type with a category, with the time and material
 * multipliers that row gives; the base association stores the pair and Fill reads the two doubles.
 */
namespace Eve.Data
{
	public class AssemblyLineTypeCategoryDetail : EveAssociation<AssemblyLineType, Category>
	{
		private double timeMultiplier;
		private double materialMultiplier;

		public AssemblyLineType AssemblyLineType
		{
			get { return From; }
		}

		public Category Category
		{
			get { return To; }
		}

		public double TimeMultiplier
		{
			get { return timeMultiplier; }
		}

		public double MaterialMultiplier
		{
			get { return materialMultiplier; }
		}

		internal AssemblyLineTypeCategoryDetail( DbDataRow dr )
			: base( dr.Database, new AssemblyLineType( dr.Database, (int)dr["assemblyLineTypeID"] ), new Category( dr.Database, (int)dr["categoryID"] ) )
		{
			Fill( dr );
		}

		/// <summary>
		/// Used when the caller already has the AssemblyLineType, so only the Category is built
		/// from categoryID.
		/// </summary>
		internal AssemblyLineTypeCategoryDetail( DbDataRow dr, AssemblyLineType type )
			: base( dr.Database, type, new Category( dr.Database, (int)dr["categoryID"] ) )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			timeMultiplier = (double)dr["timeMultiplier"];
			materialMultiplier = (double)dr["materialMultiplier"];
		}
	}
}
