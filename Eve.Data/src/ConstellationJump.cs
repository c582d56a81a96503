/*
 * Represents a jump link between two constellations, read from one database row. The two
 * Constellation ends are built in the constructor and handed to the association base, while the
 * region ID at each end is only stored and turned into a Region object when first requested.
 */
namespace Eve.Data
{
    public class ConstellationJump : EveAssociation<Constellation, Constellation>
    {
        int fromRegionId;
        int toRegionId;
        Region fromRegion;
        Region toRegion;

        public Constellation FromConstellation
        {
            get { return From; }
        }

        public Constellation ToConstellation
        {
            get { return To; }
        }

        /// <summary>
        /// Built from the stored ID on first access and then cached, so later reads return the same
        /// instance.
        /// </summary>
        public Region FromRegion
        {
            get
            {
                if (fromRegion == null)
                    fromRegion = new Region(db, fromRegionId);
                return fromRegion;
            }
        }

        public Region ToRegion
        {
            get
            {
                if (toRegion == null)
                    toRegion = new Region(db, toRegionId);
                return toRegion;
            }
        }

        internal ConstellationJump(DbDataRow dr)
            : base(dr.Database, new Constellation(dr.Database, (int)dr["fromConstellationID"]), new Constellation(dr.Database, (int)dr["toConstellationID"]))
        {
            Fill(dr);
        }

        void Fill(DbDataRow dr)
        {
            fromRegionId = (int)dr["fromRegionID"];
            toRegionId = (int)dr["toRegionID"];
        }
    }
}
