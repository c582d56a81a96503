/*
 * Links a corporation to a division, carrying the division's number, size and leader id from the
 * same row; the leader is resolved only when first requested. Corporation.Divisions calls the
 * second constructor, so each division refers back to that corporation instead of building another
 * one from corporationID.
 */
namespace Eve.Data {
    public class CorporationDivision : EveAssociation<Corporation, Division> {
        private int divisionNumber;
        private int size;
        private int leaderId;

        private EveObject leader;

        public Corporation Corporation {
            get { return From; }
        }

        public Division Division {
            get { return To; }
        }

        public int DivisionNumber {
            get { return divisionNumber; }
        }

        public int Size {
            get { return size; }
        }

        /// <summary>
        /// Fetched through EveData.GetObject as a plain EveObject and cached after the first read.
        /// </summary>
        public EveObject Leader {
            get {
                if (leader == null) {
                    leader = EveData.GetObject(db, leaderId);
                }
                return leader;
            }
        }

        internal CorporationDivision(DbDataRow dr)
            : base(dr.Database, new Corporation(dr.Database, (int)dr["corporationID"]), new Division(dr.Database, (int)dr["divisionID"])) {
            Fill(dr);
        }

        internal CorporationDivision(DbDataRow dr, Corporation corp)
            : base(dr.Database, corp, new Division(dr.Database, (int)dr["divisionID"])) {
            Fill(dr);
        }

        private void Fill(DbDataRow dr) {
            divisionNumber = (int)dr["divisionNumber"];
            size = (int)dr["size"];
            leaderId = (int)dr["leaderID"];
        }
    }
}
