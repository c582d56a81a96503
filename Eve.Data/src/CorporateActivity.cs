/*
 * Wraps one row of crpActivities as a property with a name and description, built either from a
 * row already fetched or by looking up a single row by activityID.
 */
namespace Eve.Data
{
    public class CorporateActivity : EveProperty
    {
        string activityName;
        string description;
        
        /// <summary>
        /// The activity name
        /// </summary>
        public string Name
        {
            get { return activityName; }
        }

        /// <summary>
        /// The activity description
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        internal CorporateActivity(DbDataRow dr)
            : base(dr.Database, EvePropertyType.CorporateActivity, (int)dr["activityID"])
        {
            Fill(dr);
        }

        /// <summary>
        /// Runs its own single-row query, whereas the row-based constructor needs no extra query
        /// when rows come from a bulk read.
        /// </summary>
        internal CorporateActivity(Database db, int id)
            : base(db, EvePropertyType.CorporateActivity, id)
        {
            Fill(db.ExecuteSingle("SELECT * FROM crpActivities WHERE activityID=" + id));
        }

        void Fill(DbDataRow dr)
        {
            activityName = (string)dr["activityName"];
            description = (string)dr["description"];
        }
    }
}
