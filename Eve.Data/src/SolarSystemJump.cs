/*
 * Describes a jump between two solar systems, built from one row that also names the region and
 * constellation at each end. Both systems are built in the constructor. The constellations and
 * regions are stored only as ids, built on first read and then cached. FromRegion and ToRegion
 * each fetch a mapRegions row through the Region id constructor, so each costs one query on its
 * first read.
 */
namespace Eve.Data
{
	public class SolarSystemJump : EveAssociation<SolarSystem, SolarSystem>
	{
		private int fromRegionId;
		private int fromConstellationId;
		private int toConstellationId;
		private int toRegionId;

		private Region fromRegion;
		private Constellation fromConstellation;
		private Constellation toConstellation;
		private Region toRegion;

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

		public Constellation FromConstellation
		{
			get
			{
				if (fromConstellation == null)
				{
					fromConstellation = new Constellation(db, fromConstellationId);
				}

				return fromConstellation;
			}
		}

		public Constellation ToConstellation
		{
			get
			{
				if (toConstellation == null)
				{
					toConstellation = new Constellation(db, toConstellationId);
				}

				return toConstellation;
			}
		}

		public Region FromRegion
		{
			get
			{
				if (fromRegion == null)
				{
					fromRegion = new Region(db, fromRegionId);
				}

				return fromRegion;
			}
		}

		public Region ToRegion
		{
			get
			{
				if (toRegion == null)
				{
					toRegion = new Region(db, toRegionId);
				}

				return toRegion;
			}
		}

		internal SolarSystemJump(DbDataRow dr)
			: base(dr.Database, new SolarSystem(dr.Database, (int)dr["fromSolarSystemID"]), new SolarSystem(dr.Database, (int)dr["toSolarSystemID"]))
		{
			Fill(dr);
		}

		/// <summary>
		/// NULL id columns become 0 through DbObject's conversions.
		/// </summary>
		private void Fill(DbDataRow dr)
		{
			fromRegionId = (int)dr["fromRegionID"];
			fromConstellationId = (int)dr["fromConstellationID"];
			toConstellationId = (int)dr["toConstellationID"];
			toRegionId = (int)dr["toRegionID"];
		}
	}
}
