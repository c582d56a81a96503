/*
 * Maps one eveNames row to the item it names and to that item's category, group and type. It has
 * no base class, so it keeps its own Database reference. Each linked object is built from its
 * stored id on the first read of its property.
 */
using System;

namespace Eve.Data
{
	/// <summary>
	/// It is a mapping between the item identifiers from the eveNames table and the respective types and groups whose name it represents.
	/// </summary>
	public class Name
	{
		internal Database db;

		private int itemId;

		private string itemName;

		private int categoryId;

		private int groupId;

		private int typeId;

		private EveObject item;

		/// <summary>
		/// Resolved through EveData.GetObject from itemID alone, typed as EveObject, and cached.
		/// </summary>
		public EveObject Item
		{
			 get
			 {
				 if (item == null)
				 {
					 item = EveData.GetObject(db, itemId);
				 }
				return item;
			 }
		}

		public string Text
		{
			 get { return itemName; }
		}

		private Category category;

		public Category Category
		{
			 get
			 {
				 if (category == null)
				 {
					 category = new Category(db, categoryId);
				 }
				return category;
			 }
		}

		private Group group;

		public Group Group
		{
			 get
			 {
				 if (group == null)
				 {
					 group = new Group(db, groupId);
				 }
				return group;
			 }
		}

		private Type type;

		public Type Type
		{
			 get
			 {
				 if (type == null)
				 {
					 type = new Type(db, typeId);
				 }
				return type;
			 }
		}

		internal Name(DbDataRow dr)
		{
			db = dr.Database;
			Fill(dr);
		}

		internal Name(Database db, int id)
		{
			this.db = db;
			// The row is selected by itemID, the same id later used to resolve Item.
			Fill(db.ExecuteSingle("SELECT * FROM eveNames WHERE itemID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			itemId = (int)dr["itemID"];
			itemName = (string)dr["itemName"];
			categoryId = (int)dr["categoryID"];
			groupId = (int)dr["groupID"];
			typeId = (int)dr["typeID"];
		}
	}
}
