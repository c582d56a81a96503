/*
 * Records that one Type sits under a parent Type within a MetaGroup, all three built from ids in a
 * single row and held by the three-part base association.
 */
namespace Eve.Data
{
	public class MetaType : EveAssociation<Type, Type, MetaGroup>
	{
		public Type Type
		{
			get { return From; }
		}

		public Type Parent
		{
			get { return To; }
		}

		public MetaGroup Group
		{
			get { return Index; }
		}

		internal MetaType( DbDataRow dr )
			: base( dr.Database, new Type( dr.Database, (int)dr["typeID"] ), new Type( dr.Database, (int)dr["parentTypeID"] ), new MetaGroup( dr.Database, (int)dr["metaGroupID"] ) )
		{
			Fill( dr );
		}

		/// <summary>
		/// Reads no extra columns; the row's data is used up by the constructor's base call.
		/// </summary>
		internal void Fill( DbDataRow dr )
		{
		}
	}
}
