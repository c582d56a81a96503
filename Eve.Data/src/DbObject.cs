/*
 * Wraps one database value and converts it to .NET types. The constructor turns DBNull into null.
 * Each numeric conversion maps null to zero and otherwise parses the value's ToString text, so a
 * long 42 and the string "42" both give 42 through the int conversion. Text that does not parse as
 * the target type, such as 2.5 for int, throws FormatException, and parsing follows the current
 * culture. Equality counts a null reference and a wrapped NULL as equal, and otherwise compares
 * the wrapped values with object.Equals.
 */
using System;

namespace Eve.Data
{
    public class DbObject
    {
        /// <summary>
        /// Shared result for absent columns and out-of-range row indexes; its value is null.
        /// </summary>
        public static DbObject NullObject = new DbObject(null);

        private object value;

        public bool IsNull
        {
            get
            {
                return (value == null);
            }
        }

        // casts for everything
        public static implicit operator byte(DbObject v)
        {
            if (v.IsNull)
                return 0;
            else
                return byte.Parse(v.value.ToString());
        }

        public static implicit operator sbyte(DbObject v)
        {
            if (v.IsNull)
                return 0;
            else
                return sbyte.Parse(v.value.ToString());
        }

        /// <summary>
        /// Gives the first character of the value's text, and (char)0 for NULL.
        /// </summary>
        public static implicit operator char(DbObject v)
        {
            if (v.value == null)
                return (char)0;
            else
                return v.value.ToString()[0];
        }

        public static implicit operator short(DbObject v)
        {
            if (v.IsNull)
                return 0;
            else
                return short.Parse(v.value.ToString());
        }

        public static implicit operator ushort(DbObject v)
        {
            if (v.IsNull)
                return 0;
            else
                return ushort.Parse(v.value.ToString());
        }

        public static implicit operator int(DbObject v)
        {
            if (v.value == null)
                return 0;
            else
                return int.Parse(v.value.ToString());
        }

        public static implicit operator uint(DbObject v)
        {
            if (v.IsNull)
                return 0;
            else
                return uint.Parse(v.value.ToString());
        }

        public static implicit operator long(DbObject v)
        {
            if (v.value == null)
                return 0;
            else
                return long.Parse(v.value.ToString());
        }

        public static implicit operator ulong(DbObject v)
        {
            if (v.value == null)
                return 0;
            else
                return ulong.Parse(v.value.ToString());
        }

        public static implicit operator float(DbObject v)
        {
            if (v.value == null)
                return 0;
            else
                return float.Parse(v.value.ToString());
        }

        public static implicit operator double(DbObject v)
        {
            if (v.value == null)
                return 0;
            else
                return double.Parse(v.value.ToString());
        }

        public static implicit operator string(DbObject v)
        {
            if (v.value == null)
                return "";
            else
                return v.value.ToString();
        }

        /// <summary>
        /// A boolean value is returned as it is; anything else goes through the int conversion, so
        /// NULL is false and any nonzero integer is true.
        /// </summary>
        public static implicit operator bool(DbObject v)
        {
            if (v.value is bool)
                return (bool)v.value;
            return ((int)v == 0) ? false : true;
        }

        public static implicit operator DateTime(DbObject v)
        {
            // NULL maps to DateTime.MinValue; a DateTime value is returned whole.
            if (v.value == null)
                return DateTime.MinValue;
            else if (v.value is DateTime)
                return (DateTime)v.value;
            else
                return DateTime.Parse(v.value.ToString());
        }

        public DbObject(object val)
        {
            // DBNull, as a NULL cell or a column without a default gives it, is stored as null.
            value = (val == DBNull.Value) ? null : val;
        }

        /// <summary>
        /// Null references are checked first. Two null references, or a null reference and a
        /// DbObject holding NULL, count as equal; a null reference and a non-NULL DbObject do not.
        /// Otherwise the Equals(DbObject) overload compares the wrapped values.
        /// </summary>
        public static bool operator !=(DbObject a, DbObject b)
        {
            if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null))
                return false;

            if (object.ReferenceEquals(a, null) && b.IsNull)
                return false;

            if (object.ReferenceEquals(b, null) && a.IsNull)
                return false;

            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
                return true;

            return !a.Equals(b);
        }

        /// <summary>
        /// Mirrors != branch for branch, so the two operators give opposite answers.
        /// </summary>
        public static bool operator ==(DbObject a, DbObject b)
        {
            if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null))
                return true;

            if (object.ReferenceEquals(a, null) && b.IsNull)
                return true;

            if (object.ReferenceEquals(b, null) && a.IsNull)
                return true;

            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
                return false;
            
            return a.Equals(b);
        }

        /// <summary>
        /// The cast makes the comparison use the == operator, so passing null returns true only
        /// when this object holds NULL. Wrapped values are compared with object.Equals, so an int 1
        /// and a long 1 are not equal.
        /// </summary>
        public bool Equals(DbObject obj)
        {
            if (obj == (DbObject)null)
            {
                return IsNull;
            }

            return object.Equals(obj.value, value);
        }

        /// <summary>
        /// Compares the wrapped value with obj itself rather than with another DbObject's value, so
        /// a DbObject wrapping 5 is equal to the boxed int 5.
        /// </summary>
        public override bool Equals(object obj)
        {
            return object.Equals(value, obj);
        }

        /// <summary>
        /// Null hashes to 0 and anything else to its value's hash, which matches Equals(DbObject),
        /// so equal wrappers hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            if (value == null)
                return 0;

            return value.GetHashCode();
        }

        /// <summary>
        /// Gives the same text as the string conversion: empty for NULL.
        /// </summary>
        public override string ToString()
        {
            if (value == null)
                return "";

            return value.ToString();
        }
    }
}
