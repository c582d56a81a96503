/*
 * Holds one chrAncestries row: names, descriptions, five attribute values and the ids of a
 * bloodline, two skill types and a graphic. Both constructors end in Fill. One takes a row the
 * caller already has, and the other fetches the row by id through the Database's ExecuteSingle.
 * Fill reads every column through DbObject's conversions, so a NULL or absent column becomes 0 or
 * an empty string rather than an error. The Bloodline, the skill Types and the Graphic are built
 * from the stored ids on first read and kept in fields, so later reads return the same instances.
 */
using System;
using System.Collections.Generic;

namespace Eve.Data
{
	public class Ancestry : EveProperty
	{
		private string ancestryName;
		private int bloodlineId;
		private string description;
		private int perception;
		private int willpower;
		private int charisma;
		private int memory;
		private int intelligence;
		/// <summary>
		/// Fill adds skillTypeID1 and then skillTypeID2, so after construction this holds two ids
		/// in that order; a NULL column adds 0.
		/// </summary>
		private List<int> skillTypeIds = new List<int>();
		private int graphicId;
		private string shortDescription;

		private Bloodline bloodline;
		private List<Type> skillTypes;
		private Graphic graphic;

		public string Name
		{
			get
			{
				return ancestryName;
			}
		}

		public Bloodline Bloodline
		{
			get
			{
				if (bloodline == null)
				{
					bloodline = new Bloodline(db, bloodlineId);
				}

				return bloodline;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
		}

		public int Perception
		{
			get
			{
				return perception;
			}
		}

		public int Willpower
		{
			get
			{
				return willpower;
			}
		}

		public int Charisma
		{
			get
			{
				return charisma;
			}
		}

		public int Memory
		{
			get
			{
				return memory;
			}
		}

		public int Intelligence
		{
			get
			{
				return intelligence;
			}
		}

		public List<Type> Skills
		{
			get
			{
				// Built once from skillTypeIds; the list itself is returned, so a change a caller
				// makes to it is seen by every later reader.
				if (skillTypes == null)
				{
					skillTypes = new List<Type>();
					foreach (int skillTypeId in skillTypeIds)
					{
						skillTypes.Add(new Type(db, skillTypeId));
					}
				}

				return skillTypes;
			}
		}

		public Graphic Graphic
		{
			get
			{
				if (graphic == null)
				{
					graphic = new Graphic(db, graphicId);
				}

				return graphic;
			}
		}

		public string ShortDescription
		{
			get
			{
				return shortDescription;
			}
		}

		internal Ancestry(DbDataRow dr)
			: base(dr.Database, EvePropertyType.Ancestry, (int)dr["ancestryID"])
		{
			Fill(dr);
		}

		internal Ancestry(Database db, int id)
			: base(db, EvePropertyType.Ancestry, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM chrAncestries WHERE ancestryID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			ancestryName = (string)dr["ancestryName"];
			bloodlineId = (int)dr["bloodlineID"];
			description = (string)dr["description"];
			perception = (int)dr["perception"];
			willpower = (int)dr["willpower"];
			charisma = (int)dr["charisma"];
			memory = (int)dr["memory"];
			intelligence = (int)dr["intelligence"];
			skillTypeIds.Add((int)dr["skillTypeID1"]);
			skillTypeIds.Add((int)dr["skillTypeID2"]);
			graphicId = (int)dr["graphicID"];
			shortDescription = (string)dr["shortDescription"];
		}
	}
}
