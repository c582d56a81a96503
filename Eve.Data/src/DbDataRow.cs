/*
 * Turns ADO.NET result rows into lists of DbObject values that can be read by position or by
 * column name. Each DbDataRow converts all its cells once in its constructor. Each
 * DbDataRowCollection wraps every row of a table and keeps its own column collection. Rows keep
 * their Database, so entity classes built from a row can run further queries on it.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Eve.Data
{
    public class DbDataRow
    {
        private Database db;
        private DataRow dr;
        private DbDataColumnCollection columns;

        private List<DbObject> values = new List<DbObject>();
        private Dictionary<string, DbObject> namedValues = new Dictionary<string, DbObject>();

        /// <summary>
        /// An index past the end gives DbObject.NullObject instead of throwing; a negative index
        /// still throws from the list.
        /// </summary>
        public DbObject this[int index]
        {
            get
            {
                if (index < values.Count)
                    return values[index];
                else
                    return DbObject.NullObject;
            }
        }

        /// <summary>
        /// An unknown column gives DbObject.NullObject, which converts to 0, an empty string or
        /// false. A Fill method that reads a missing column therefore gets those values instead of
        /// an error.
        /// </summary>
        public DbObject this[string column]
        {
            get
            {
                if (namedValues.ContainsKey(column))
                    return namedValues[column];
                else
                    return DbObject.NullObject;
            }
        }

        public DbDataColumnCollection Columns
        {
            get
            {
                return columns;
            }
        }

        internal DbDataRow(Database db, DataRow dr, DataColumnCollection dcc)
        {
            this.db = db;
            this.dr = dr;
            // Each row builds its own column collection from the same DataColumnCollection.
            this.columns = new DbDataColumnCollection(db, dcc);

            for (int i = 0; i < columns.Count; i++)
            {
                // A NULL cell is stored as a null-valued DbObject. The same object goes into both
                // lists, so lookups by position and by name return one instance. When columns
                // share a name, the last one takes that name.
                DbObject val = new DbObject((dr.IsNull(i)) ? null : dr[i]);

                values.Add(val);
                namedValues[columns[i].ColumnName] = val;
            }
        }

        internal Database Database
        {
            get
            {
                return db;
            }
        }
    }

    public class DbDataRowCollection : IEnumerable<DbDataRow>
    {
        private Database db;
        private List<DbDataRow> collection = new List<DbDataRow>();
        private DbDataColumnCollection columns;

        public DbDataRow this[int index]
        {
            get
            {
                return collection[index];
            }
        }

        public DbDataColumnCollection Columns
        {
            get
            {
                return columns;
            }
        }

        public int Count
        {
            get
            {
                return collection.Count;
            }
        }

        public void CopyTo(DbDataRow[] array, int arrayIndex)
        {
            collection.CopyTo(array, arrayIndex);
        }

        internal DbDataRowCollection(Database db, DataRowCollection drc, DataColumnCollection dcc)
        {
            this.db = db;
            this.columns = new DbDataColumnCollection(db, dcc);

            foreach (DataRow dr in drc)
            {
                collection.Add(new DbDataRow(db, dr, dcc));
            }
        }

        internal void Add(DbDataRow item)
        {
            collection.Add(item);
        }

        public void Clear()
        {
            collection.Clear();
        }

        internal bool Remove(DbDataRow item)
        {
            return collection.Remove(item);
        }

        #region IEnumerable<DbDataRow> Members

        public IEnumerator<DbDataRow> GetEnumerator()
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
