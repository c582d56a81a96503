namespace Eve.Data
{
	/// <summary>
	/// The top-level of the Eve Online Item Database. All items are Types, which are placed into Groups. One or more Groups of items make up a Category.
	/// </summary>
	public class Category : EveProperty
	{
		private string categoryName;

		private string description;

		private int graphicId;

		private bool published;

		public string Name
		{
			 get { return categoryName; }
		}

		public string Description
		{
			 get { return description; }
		}

		private Graphic graphic;

		public Graphic Graphic
		{
			 get
			 {
				 if (graphic == null)
				 {
					 graphic = new Graphic(db, graphicId);
				 }
				return graphic;
			 }
		}

		public bool Published
		{
			 get { return published; }
		}

		internal Category(DbDataRow dr) : base(dr.Database, EvePropertyType.Category, (int)dr["categoryID"])
		{
			Fill(dr);
		}

		internal Category(Database db, int id) : base(db, EvePropertyType.Category, id)
		{
			// The id must match an invCategories row, because Fill reads every column of it.
			Fill(db.ExecuteSingle("SELECT * FROM invCategories WHERE categoryID=" + id));
		}

		/// <summary>
		/// published must be a boxed bool, and a NULL description or name throws here.
		/// </summary>
		private void Fill(DbDataRow dr)
		{
			categoryName = (string)dr["categoryName"];
			description = (string)dr["description"];
			graphicId = (int)dr["graphicID"];
			published = (bool)dr["published"];
		}
	}
}
