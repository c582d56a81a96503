/*
 * Links a reaction type to one of its material types, carrying the row's input flag and quantity.
 * The second constructor reuses a reaction type already held, so several materials of one reaction
 * can share that object.
 */
using System;

namespace Eve.Data {
    public class TypeReaction : EveAssociation<Type, Type> {
        private bool input;
        private int quantity;

        public Type Reaction {
            get { return From; }
        }

        public Type Material {
            get { return To; }
        }

        public bool Input {
            get { return input; }
        }

        public int Quantity {
            get { return quantity; }
        }

        internal TypeReaction(DbDataRow dr)
            : base(dr.Database, new Type(dr.Database, (int)dr["reactionTypeID"]), new Type(dr.Database, (int)dr["typeID"])) {
            Fill(dr);
        }

        internal TypeReaction(DbDataRow dr, Type reaction)
            : base(dr.Database, reaction, new Type(dr.Database, (int)dr["typeID"])) {
            Fill(dr);
        }

        private void Fill(DbDataRow dr) {
            input = (bool)dr["input"];
            quantity = (int)dr["quantity"];
        }
    }
}
