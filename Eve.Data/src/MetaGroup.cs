/*
 * Holds one invMetaGroups row: name, description and a graphic id. The Graphic is built from its
 * id on first read. On first read, MetaTypes queries invMetaTypes once for all rows with this
 * group's Id, builds a MetaType from each row and caches the list.
 */
using System.Collections.Generic;

namespace Eve.Data
{
    public class MetaGroup : EveProperty
	{
		private string metaGroupName;
		private string description;
		private int graphicId;

		private Graphic graphic;
		private List<MetaType> metaTypes;

		public string Name
		{
			get
			{
				return metaGroupName;
			}
		}

		public string Description
		{
			get
			{
				return description;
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

		public List<MetaType> MetaTypes
		{
			get
			{
				if (metaTypes == null)
				{
					metaTypes = new List<MetaType>();

					// Id is set by the base constructor from the id this object was built with.
					string query = "SELECT * FROM invMetaTypes WHERE metaGroupID=" + Id;
					foreach (DbDataRow dr in db.ExecuteQuery(query))
					{
						metaTypes.Add(new MetaType(dr));
					}
				}

				return metaTypes;
			}
		}

		internal MetaGroup(DbDataRow dr)
			: base(dr.Database, EvePropertyType.MetaGroup, (int)dr["metaGroupID"])
		{
			Fill(dr);
		}

		internal MetaGroup(Database db, int id)
			: base(db, EvePropertyType.MetaGroup, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM invMetaGroups WHERE metaGroupID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			metaGroupName = (string)dr["metaGroupName"];
			description = (string)dr["description"];
			graphicId = (int)dr["graphicID"];
		}
	}
}
