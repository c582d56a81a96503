/*
 * Pairs a corporation with a traded Type and the supplyDemand figure from the same row; the base
 * association stores the pair.
 */
namespace Eve.Data
{
	public class CorporationTrade : EveAssociation<Corporation, Type>
	{
		private double supplyDemand;

		public Corporation Corporation
		{
			get { return From; }
		}

		public Type Item
		{
			get { return To; }
		}

		public double SupplyDemand
		{
			get { return supplyDemand; }
		}

		internal CorporationTrade( DbDataRow dr )
			: base( dr.Database, new Corporation( dr.Database, (int)dr["corporationID"] ), new Type( dr.Database, (int)dr["typeID"] ) )
		{
			Fill( dr );
		}

		/// <summary>
		/// Reuses the caller's Corporation, so only the Type is built from typeID.
		/// </summary>
		internal CorporationTrade( DbDataRow dr, Corporation corp )
			: base( dr.Database, corp, new Type( dr.Database, (int)dr["typeID"] ) )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			supplyDemand = (double)dr["supplyDemand"];
		}
	}
}
