/*
 * Holds one attribute definition from dgmAttributeTypes, taken either from a row the caller
 * already fetched or from a single-row query by id. Fill copies the scalar columns eagerly. The
 * max attribute, graphic and unit are created from their stored ids on first access and then
 * cached.
 */
using System;

namespace Eve.Data {
    public class Attribute : EveProperty {
        private string attributeName;
        private int attributeCategory;
        private string description;
        private int maxAttributeId;
        private int attributeIndex;
        private int graphicId;
        private int chargeRechargeTimeId;
        private int defaultValue;
        private bool published;
        private string displayName;
        private int unitId;
        private bool stackable;
        private bool highIsGood;

        /// <summary>
        /// Cached related objects; each stays null until its getter is first read.
        /// </summary>
        private Attribute maxAttribute;
        private Graphic graphic;
        private Unit unit;

        public string Name {
            get { return attributeName; }
        }

        public int Category {
            get { return attributeCategory; }
        }

        public string Description {
            get { return description; }
        }

        /// <summary>
        /// Creates the related attribute from maxAttributeID on first read, whatever that id holds,
        /// which runs another single-row query. The result is cached for later calls.
        /// </summary>
        public Attribute Max {
            get {
                if (maxAttribute == null) {
                    maxAttribute = new Attribute(db, maxAttributeId);
                }
                return maxAttribute;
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

        public int ChargeRechargeTimeId {
            get { return chargeRechargeTimeId; }
        }

        public int DefaultValue {
            get { return defaultValue; }
        }

        public bool Published {
            get { return published; }
        }

        public string DisplayName {
            get { return displayName; }
        }

        public Unit Unit {
            get {
                if (unit == null) {
                    unit = new Unit(db, unitId);
                }
                return unit;
            }
        }

        public bool Stackable {
            get { return stackable; }
        }

        public bool HighIsGood {
            get { return highIsGood; }
        }

        internal Attribute(DbDataRow dr) : base(dr.Database, EvePropertyType.Attribute, (int)dr["attributeID"]) {
            Fill(dr);
        }

        /// <summary>
        /// Issues its own query, so building many attributes this way costs one round trip each;
        /// the row constructor avoids that when the rows are already loaded.
        /// </summary>
        internal Attribute(Database db, int id)
            : base(db, EvePropertyType.Attribute, id) {
            Fill(db.ExecuteSingle("SELECT * FROM dgmAttributeTypes WHERE attributeID=" + id));
        }

        /// <summary>
        /// The casts assume each column holds exactly the cast type; a value of another type makes
        /// the cast throw, and the constructor fails with it.
        /// </summary>
        private void Fill(DbDataRow dr) {
            attributeName = (string)dr["attributeName"];
            attributeCategory = (int)dr["attributeCategory"];
            description = (string)dr["description"];
            maxAttributeId = (int)dr["maxAttributeID"];
            attributeIndex = (int)dr["attributeIdx"];
            graphicId = (int)dr["graphicID"];
            chargeRechargeTimeId = (int)dr["chargeRechargeTimeID"];
            defaultValue = (int)dr["defaultValue"];
            published = (bool)dr["published"];
            displayName = (string)dr["displayName"];
            unitId = (int)dr["unitID"];
            stackable = (bool)dr["stackable"];
            highIsGood = (bool)dr["highIsGood"];
        }
    }
}
