namespace Eve.Data
{
	/// <summary>
	/// Specifies which Skills the corporations are willing to pay to increase in anyone. The Skills are listed as related material to the types table ('Professional Biology', 'Advanced Mathematics', 'Holographic Physics', etc.). Only Skills can be researched.
	/// </summary>
	public class CorporationResearchField : EveAssociation<Type, Corporation>
	{
		private int supplierType;

		public Type Skill
		{
			 get { return From; }
		}

		public Corporation Corporation
		{
			 get { return To; }
		}

		public int SupplierType
		{
			 get { return supplierType; }
		}

		/// <summary>
		/// Both ends are built through their id constructors, which costs two extra queries per
		/// row.
		/// </summary>
		internal CorporationResearchField(DbDataRow dr) : base(dr.Database, new Type(dr.Database, (int)dr["skillID"]), new Corporation(dr.Database, (int)dr["corporationID"]))
		{
			Fill(dr);
		}

		/// <summary>
		/// Reuses the given Corporation, so only the skill Type is built fresh with its own query.
		/// </summary>
		internal CorporationResearchField(DbDataRow dr, Corporation corp) : base(dr.Database, new Type(dr.Database, (int)dr["skillID"]), corp)
		{
			Fill(dr);
		}

		private void Fill(DbDataRow dr)
		{
			supplierType = (int)dr["supplierType"];
		}
	}
}
