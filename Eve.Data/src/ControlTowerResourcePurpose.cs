/*
 * Wraps one row of invControlTowerResourcePurposes. It takes its id from the purpose column and
 * its only other value from purposeText.
 */
namespace Eve.Data {
    public class ControlTowerResourcePurpose : EveProperty {
        private string purposeText;

        public string Text {
            get { return purposeText; }
        }

        internal ControlTowerResourcePurpose(DbDataRow dr) : base(dr.Database, EvePropertyType.ControlTowerResourcePurpose, (int)dr["purpose"]) {
            Fill(dr);
        }

        /// <summary>
        /// Queries by purpose, the same key column that the row constructor reads.
        /// </summary>
        internal ControlTowerResourcePurpose(Database db, int id)
            : base(db, EvePropertyType.ControlTowerResourcePurpose, id) {
            Fill(db.ExecuteSingle("SELECT * FROM invControlTowerResourcePurposes WHERE purpose=" + id));
        }

        private void Fill(DbDataRow dr) {
            purposeText = (string)dr["purposeText"];
        }
    }
}
