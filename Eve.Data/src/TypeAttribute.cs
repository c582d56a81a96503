/*
 * Links a Type to one of its Attribute values and stores both the integer and the floating-point
 * value column from the row. The second constructor reuses a Type the caller already holds instead
 * of building one from typeID.
 */
using System;

namespace Eve.Data
{
    public class TypeAttribute : EveAssociation<Type, Attribute>
    {
        int valueInt;
        double valueFloat;

        public Type Type
        {
            get { return From; }
        }

        public Attribute Attribute
        {
            get { return To; }
        }

        public int Integer
        {
            get { return valueInt; }
        }

        public double Float
        {
            get { return valueFloat; }
        }

        internal TypeAttribute(DbDataRow dr)
            : base(dr.Database, new Type(dr.Database, (int)dr["typeID"]), new Attribute(dr.Database, (int)dr["attributeID"]))
        {
            Fill(dr);
        }

        /// <summary>
        /// Only attributeID is read here for the association ends; typeID in the row is not used.
        /// </summary>
        internal TypeAttribute(DbDataRow dr, Type type)
            : base(dr.Database, type, new Attribute(dr.Database, (int)dr["attributeID"]))
        {
            Fill(dr);
        }

        void Fill(DbDataRow dr)
        {
            valueInt = (int)dr["valueInt"];
            valueFloat = (double)dr["valueFloat"];
        }
    }
}
