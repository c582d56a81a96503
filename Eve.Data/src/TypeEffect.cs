/*
 * Links a Type to one Effect and records whether that effect is the type's default, all from one
 * row. As with the attribute link, a second constructor takes an existing Type, so only the Effect
 * is built from the row.
 */
using System;

namespace Eve.Data
{
    public class TypeEffect : EveAssociation<Type, Effect>
    {
        bool isDefault;

        /// <summary>
        /// The type
        /// </summary>
        public Type Type
        {
            get { return From; }
        }

        /// <summary>
        /// The effect
        /// </summary>
        public Effect Effect
        {
            get { return To; }
        }

        /// <summary>
        /// Whether or not the effect is the default
        /// </summary>
        public bool IsDefault
        {
            get { return isDefault; }
        }

        internal TypeEffect(DbDataRow dr)
            : base(dr.Database, new Type(dr.Database, (int)dr["typeID"]), new Effect(dr.Database, (int)dr["effectID"]))
        {
            Fill(dr);
        }

        /// <summary>
        /// The effect is still loaded by its own query through the Effect constructor.
        /// </summary>
        internal TypeEffect(DbDataRow dr, Type type)
            : base(dr.Database, type, new Effect(dr.Database, (int)dr["effectID"]))
        {
            Fill(dr);
        }

        void Fill(DbDataRow dr)
        {
            isDefault = (bool)dr["isDefault"];
        }
    }
}
