/*
 * Pairs two solar systems with the fromValue and toValue read from the row. The second constructor
 * takes the From system from the caller, so several ratings from one system can share it. The To
 * system is built from toSolarSystemID in both constructors.
 */
namespace Eve.Data
{
	public class SecurityRating : EveAssociation<SolarSystem, SolarSystem>
	{
		private double fromValue;
		private double toValue;

		public SolarSystem FromSolarSystem
		{
			get
			{
				return From;
			}
		}
		public SolarSystem ToSolarSystem
		{
			get
			{
				return To;
			}
		}

		public double FromSecurityRating
		{
			get
			{
				return fromValue;
			}
		}

		public double ToSecurityRating
		{
			get
			{
				return toValue;
			}
		}

		internal SecurityRating(DbDataRow dr)
			: base(dr.Database, new SolarSystem(dr.Database, (int)dr["fromSolarSystemID"]), new SolarSystem(dr.Database, (int)dr["toSolarSystemID"]))
		{
			Fill(dr);
		}

		internal SecurityRating(DbDataRow dr, SolarSystem from)
			: base(dr.Database, from, new SolarSystem(dr.Database, (int)dr["toSolarSystemID"]))
		{
			Fill(dr);
		}

		private void Fill(DbDataRow dr)
		{
			fromValue = (double)dr["fromValue"];
			toValue = (double)dr["toValue"];
		}
	}
}
