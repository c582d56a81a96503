/*
 * Holds one character attribute row from chrAttributes with its name, texts and graphic id; the
 * graphic is built from that id only when first requested.
 */
namespace Eve.Data {
    public class CharacterAttribute : EveProperty {
        private string attributeName;
        private string description;
        private int graphicId;
        private string shortDescription;
        private string notes;

        private Graphic graphic;

        public string Name {
            get { return attributeName; }
        }

        public string Description {
            get { return description; }
        }

        /// <summary>
        /// Caches the Graphic after the first read so that repeated calls do not rebuild it.
        /// </summary>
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

        public string Notes {
            get { return notes; }
        }

        /// <summary>
        /// Reads the same attributeID column name as Attribute does, but passes
        /// EvePropertyType.CharacterAttribute to the base.
        /// </summary>
        internal CharacterAttribute(DbDataRow dr) : base(dr.Database, EvePropertyType.CharacterAttribute, (int)dr["attributeID"]) {
            Fill(dr);
        }

        /// <summary>
        /// Looks the row up in chrAttributes, not in the table that Attribute queries.
        /// </summary>
        internal CharacterAttribute(Database db, int id)
            : base(db, EvePropertyType.CharacterAttribute, id) {
            Fill(db.ExecuteSingle("SELECT * FROM chrAttributes WHERE attributeID=" + id));
        }

        private void Fill(DbDataRow dr) {
            attributeName = (string)dr["attributeName"];
            description = (string)dr["description"];
            graphicId = (int)dr["graphicID"];
            shortDescription = (string)dr["shortDescription"];
            notes = (string)dr["notes"];
        }
    }
}
