/*
 * Wraps ADO.NET DataColumn objects for query results. A column gives its name, type, length and
 * NULL rule from the DataColumn, and its default value as a DbObject. The collection keeps the
 * columns both in order and indexed by name, built once from a DataColumnCollection. This is how
 * DbDataRow and DbDataRowCollection describe the columns of a result.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Eve.Data
{
    public class DbDataColumn
    {
        private Database db;
        private DataColumn dc;
        private DbObject defaultValue;

        public string ColumnName
        {
            get
            {
                return dc.ColumnName;
            }
        }

        public System.Type DataType
        {
            get
            {
                return dc.DataType;
            }
        }

        public int MaxLength
        {
            get
            {
                return dc.MaxLength;
            }
        }

        public DbObject DefaultValue
        {
            get
            {
                return defaultValue;
            }
        }

        public bool AllowNULL
        {
            get
            {
                return dc.AllowDBNull;
            }
        }

        internal DbDataColumn(Database db, DataColumn dc)
        {
            this.db = db;
            this.dc = dc;
            // Wrapping goes through DbObject, so a DBNull default reads as null.
            this.defaultValue = new DbObject(dc.DefaultValue);
        }

        internal Database Database
        {
            get
            {
                return db;
            }
        }
    }

    public class DbDataColumnCollection : IEnumerable<DbDataColumn>
    {
        private Database db;

        private List<DbDataColumn> collection = new List<DbDataColumn>();
        /// <summary>
        /// Filled only by the constructor; when two columns share a name, the later column takes
        /// that name.
        /// </summary>
        private Dictionary<string, DbDataColumn> names = new Dictionary<string, DbDataColumn>();

        public DbDataColumn this[int index]
        {
            get
            {
                return collection[index];
            }
        }

        /// <summary>
        /// An unknown name throws KeyNotFoundException from the dictionary, unlike DbDataRow's
        /// indexer, which returns a null value. Call Contains first when a column may be absent.
        /// </summary>
        public DbDataColumn this[string column]
        {
            get
            {
                return names[column];
            }
        }

        public int Count
        {
            get
            {
                return collection.Count;
            }
        }

        public bool Contains(string column)
        {
            return names.ContainsKey(column);
        }

        public void CopyTo(DbDataColumn[] array, int arrayIndex)
        {
            collection.CopyTo(array, arrayIndex);
        }

        internal DbDataColumnCollection(Database db, DataColumnCollection dcc)
        {
            this.db = db;

            DbDataColumn dc;
            foreach (DataColumn column in dcc)
            {
                dc = new DbDataColumn(db, column);
                collection.Add(dc);
                names[column.ColumnName] = dc;
            }
        }

        /// <summary>
        /// Add, Clear and Remove change only the ordered list; the name index keeps what the
        /// constructor put in it.
        /// </summary>
        internal void Add(DbDataColumn item)
        {
            collection.Add(item);
        }

        internal void Clear()
        {
            collection.Clear();
        }

        internal bool Remove(DbDataColumn item)
        {
            return collection.Remove(item);
        }

        #region IEnumerable<DbDataColumn> Members

        /// <summary>
        /// Enumerates in column order, the order of the source DataColumnCollection.
        /// </summary>
        public IEnumerator<DbDataColumn> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
