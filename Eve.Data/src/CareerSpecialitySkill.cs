/*
 * Links a career speciality to a skill type, with the row's levels value. Both constructors build
 * the skill from skillTypeID. The second takes an existing speciality so it is not rebuilt from
 * specialityID, and both then copy levels through Fill.
 */
using System;

namespace Eve.Data {
    public class CareerSpecialitySkill : EveAssociation<CareerSpeciality, Type> {
        private int levels;

        public CareerSpeciality Speciality {
            get { return From; }
        }

        public Type Skill {
            get { return To; }
        }

        public int Levels {
            get { return levels; }
        }

        internal CareerSpecialitySkill(DbDataRow dr)
            : base(dr.Database, new CareerSpeciality(dr.Database, (int)dr["specialityID"]), new Type(dr.Database, (int)dr["skillTypeID"])) {
            Fill(dr);
        }

        internal CareerSpecialitySkill(DbDataRow dr, CareerSpeciality spec)
            : base(dr.Database, spec, new Type(dr.Database, (int)dr["skillTypeID"])) {
            Fill(dr);
        }

        private void Fill(DbDataRow dr) {
            levels = (int)dr["levels"];
        }
    }
}
