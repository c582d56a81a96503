/*
 * Wraps one row of ramActivities, copying its name, icon text, description and published flag at
 * construction; the getters never query again. The Database constructor fetches the row by
 * activityID, while the row constructor reuses a row the caller already read.
 */
namespace Eve.Data {
    public class RAMActivity : EveProperty {
        private string activityName;
        private string iconNo;
        private string description;
        private bool published;

        public string Name {
            get { return activityName; }
        }

        public string Icon {
            get { return iconNo; }
        }

        public string Description {
            get { return description; }
        }

        public bool Published {
            get { return published; }
        }

        internal RAMActivity(DbDataRow dr) : base(dr.Database, EvePropertyType.RAMActivity, (int)dr["activityID"]) {
            Fill(dr);
        }

        internal RAMActivity(Database db, int id)
            : base(db, EvePropertyType.RAMActivity, id) {
            Fill(db.ExecuteSingle("SELECT * FROM ramActivities WHERE activityID=" + id));
        }

        private void Fill(DbDataRow dr) {
            activityName = (string)dr["activityName"];
            // iconNo is kept as text, exactly as read, and Icon returns it unchanged.
            iconNo = (string)dr["iconNo"];
            description = (string)dr["description"];
            published = (bool)dr["published"];
        }
    }
}
