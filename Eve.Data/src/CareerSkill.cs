/*
 * Links a career to a skill type and carries the number of levels from the same row. The
 * two-argument constructor reuses a career the caller already holds instead of building one from
 * careerID.
 */
using System;

namespace Eve.Data {
    public class CareerSkill : EveAssociation<Career, Type> {
        private int levels;

        public Career Career {
            get { return base.From; }
        }

        public Type Skill {
            get { return base.To; }
        }

        public int Levels {
            get { return levels; }
        }

        internal CareerSkill(DbDataRow dr)
            : base(dr.Database, new Career(dr.Database, (int)dr["careerID"]), new Type(dr.Database, (int)dr["skillTypeID"])) {
            Fill(dr);
        }

        internal CareerSkill(DbDataRow dr, Career career)
            : base(dr.Database, career, new Type(dr.Database, (int)dr["skillTypeID"])) {
            Fill(dr);
        }

        private void Fill(DbDataRow dr) {
            levels = (int)dr["levels"];
        }
    }
}
