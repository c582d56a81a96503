/*
 * Holds one invFlags row: a name, a text, a type string and an ordering id. The row comes from the
 * caller or, given an id, from one ExecuteSingle query. Fill copies its columns, and NULL ones
 * become empty strings or 0.
 */
using System;

namespace Eve.Data
{
    public class Flag : EveProperty
	{
		private string flagName;
		private string flagText;
		private string flagType;
		private int orderId;

		public string Name
		{
			get
			{
				return flagName;
			}
		}

		public string Text
		{
			get
			{
				return flagText;
			}
		}

		public string Type
		{
			get
			{
				return flagType;
			}
		}

		public int OrderId
		{
			get
			{
				return orderId;
			}
		}

		internal Flag(DbDataRow dr)
			: base(dr.Database, EvePropertyType.Flag, (int)dr["flagID"])
		{
			Fill(dr);
		}

		internal Flag(Database db, int id)
			: base(db, EvePropertyType.Flag, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM invFlags WHERE flagID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			flagName = (string)dr["flagName"];
			flagText = (string)dr["flagText"];
			flagType = (string)dr["flagType"];
			orderId = (int)dr["orderID"];
		}
	}
}
