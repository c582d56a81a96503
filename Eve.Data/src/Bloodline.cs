/*
 * Holds one bloodline row from chrBloodlines: names, descriptions, the five attribute values, and
 * the ids of the race, starting ship, corporation, graphic and two skills. Related objects are
 * built from these ids only when their getters are first read, and are then cached. Skills turns
 * the two stored skill ids into a list of types on first access.
 */
using System;
using System.Collections.Generic;

namespace Eve.Data {
    public class Bloodline : EveProperty {
        private string bloodlineName;
        private int raceId;
        private string description;
        private string maleDescription;
        private string femaleDescription;
        private int shipTypeId;
        private int corporationId;
        private int perception;
        private int willpower;
        private int charisma;
        private int memory;
        private int intelligence;
        /// <summary>
        /// Created at declaration so Fill can append to it. Each constructor calls Fill once, so
        /// the list ends up with exactly two ids, in column order.
        /// </summary>
        List<int> skillTypeIds = new List<int>();
        private int graphicId;
        private string shortDescription;
        private string shortMaleDescription;
        private string shortFemaleDescription;

        private Race race;
        private Type shipType;
        private Corporation corporation;
        private List<Type> skillTypes;
        private Graphic graphic;

        public string Name {
            get { return bloodlineName; }
        }

        public Race Race {
            get {
                if (race == null) {
                    race = new Race(db, raceId);
                }
                return race;
            }
        }

        public string Description {
            get { return description; }
        }

        public string MaleDescription {
            get { return maleDescription; }
        }

        public string FemaleDescription {
            get { return femaleDescription; }
        }

        /// <summary>
        /// Type here resolves to the Type of this namespace rather than System.Type, because
        /// members of the enclosing namespace take precedence over using directives. It is built
        /// from shipTypeID on first read.
        /// </summary>
        public Type Ship {
            get {
                if (shipType == null) {
                    shipType = new Type(db, shipTypeId);
                }
                return shipType;
            }
        }

        public Corporation Coporation {
            get {
                if (corporation == null) {
                    corporation = new Corporation(db, corporationId);
                }
                return corporation;
            }
        }

        public int Perception {
            get { return perception; }
        }

        public int Willpower {
            get { return willpower; }
        }

        public int Charisma {
            get { return charisma; }
        }

        public int Memory {
            get { return memory; }
        }

        public int Intelligence {
            get { return intelligence; }
        }

        /// <summary>
        /// On first read, creates one Type per stored id, in order, so the list has two entries
        /// whatever the id values are. Later reads return the same list.
        /// </summary>
        public List<Type> Skills {
            get {
                if (skillTypes == null) {
                    skillTypes = new List<Type>();
                    foreach (int skillTypeId in skillTypeIds) {
                        skillTypes.Add(new Type(db, skillTypeId));
                    }
                }
                return skillTypes;
            }
        }

        public Graphic Graphic {
            get {
                if (graphic == null) {
                    graphic = new Graphic(db, graphicId);
                }
                return graphic;
            }
        }

        public string ShortDescription {
            get { return shortDescription; }
        }

        public string ShortMaleDescription {
            get { return shortMaleDescription; }
        }

        public string ShortFemaleDescription {
            get { return shortFemaleDescription; }
        }

        internal Bloodline(DbDataRow dr) : base(dr.Database, EvePropertyType.Bloodline, (int)dr["bloodlineID"]) {
            Fill(dr);
        }

        /// <summary>
        /// Queries chrBloodlines for the single row whose bloodlineID matches and fills from it;
        /// the row constructor skips that query.
        /// </summary>
        internal Bloodline(Database db, int id)
            : base(db, EvePropertyType.Bloodline, id) {
            Fill(db.ExecuteSingle("SELECT * FROM chrBloodlines WHERE bloodlineID=" + id));
        }

        private void Fill(DbDataRow dr) {
            bloodlineName = (string)dr["bloodlineName"];
            raceId = (int)dr["raceID"];
            description = (string)dr["description"];
            maleDescription = (string)dr["maleDescription"];
            femaleDescription = (string)dr["femaleDescription"];
            shipTypeId = (int)dr["shipTypeID"];
            corporationId = (int)dr["corporationID"];
            perception = (int)dr["perception"];
            willpower = (int)dr["willpower"];
            charisma = (int)dr["charisma"];
            memory = (int)dr["memory"];
            intelligence = (int)dr["intelligence"];
            // The two skill columns go into the list rather than separate fields, and Skills later
            // maps each one to a Type.
            skillTypeIds.Add((int)dr["skillTypeID1"]);
            skillTypeIds.Add((int)dr["skillTypeID2"]);
            graphicId = (int)dr["graphicID"];
            shortDescription = (string)dr["shortDescription"];
            shortMaleDescription = (string)dr["shortMaleDescription"];
            shortFemaleDescription = (string)dr["shortFemaleDescription"];
        }
    }
}
