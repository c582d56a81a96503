/*
 * Links a source region to a destination region from one row. Both regions are built from the
 * row's ids, and Fill reads nothing else.
 */
namespace Eve.Data {
    public class RegionJump : EveAssociation<Region, Region> {

        public Region FromRegion {
            get { return From; }
        }

        public Region ToRegion {
            get { return To; }
        }

        internal RegionJump(DbDataRow dr)
            : base(dr.Database, new Region(dr.Database, (int)dr["fromRegionID"]), new Region(dr.Database, (int)dr["toRegionID"])) {
            Fill(dr);
        }

        private void Fill(DbDataRow dr) {
        }
    }
}
