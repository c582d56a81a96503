/*
 * Holds one market group row from invMarketGroups, linking up to its parent group and down to the
 * types filed under it. The parent and graphic are built from stored ids on first use. Types loads
 * its rows with one query and caches the list.
 */
using System;
using System.Collections.Generic;

namespace Eve.Data {
    public class MarketGroup : EveProperty {
        private int parentGroupId;
        private string marketGroupName;
        private string description;
        private int graphicId;
        private bool hasTypes;

        private MarketGroup parentGroup;
        private Graphic graphic;
        private List<Type> types;

        public MarketGroup Parent {
            get {
                // A parentGroupID of zero is treated as no parent, so the field stays null and
                // every call returns null. With any other id, such as 9, MarketGroup 9 is built
                // once and then reused.
                if (parentGroupId != 0 && parentGroup == null) {
                    parentGroup = new MarketGroup(db, parentGroupId);
                }
                return parentGroup;
            }
        }

        public string Name {
            get { return marketGroupName; }
        }

        public string Description {
            get { return description; }
        }

        public Graphic Graphic {
            get {
                if (graphic == null) {
                    graphic = new Graphic(db, graphicId);
                }
                return graphic;
            }
        }

        public bool HasTypes {
            get { return hasTypes; }
        }

        public List<Type> Types {
            get {
                if (types == null) {
                    types = new List<Type>();
                    // Each Type is built straight from its returned row, so no per-type lookup
                    // follows. The query runs whatever hasTypes holds.
                    foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM invTypes WHERE marketGroupID=" + this.Id)) {
                        types.Add(new Type(dr));
                    }
                }
                return types;
            }
        }

        internal MarketGroup(DbDataRow dr) : base(dr.Database, EvePropertyType.MarketGroup, (int)dr["marketGroupID"]) {
            Fill(dr);
        }

        internal MarketGroup(Database db, int id)
            : base(db, EvePropertyType.MarketGroup, id) {
            Fill(db.ExecuteSingle("SELECT * FROM invMarketGroups WHERE marketGroupID=" + id));
        }

        private void Fill(DbDataRow dr) {
            parentGroupId = (int)dr["parentGroupID"];
            marketGroupName = (string)dr["marketGroupName"];
            description = (string)dr["description"];
            graphicId = (int)dr["graphicID"];
            hasTypes = (bool)dr["hasTypes"];
        }
    }
}
