/*
 * Wraps one invTypes row. Fill copies its columns, and the group, graphic, race and market group
 * are built from their ids on first read. Each remaining property runs one query against a related
 * table the first time it is read, then caches the result for the object's lifetime. These cover
 * the meta parent and meta group (through invMetaTypes joins), meta children, dogma attributes and
 * effects, materials per activity, control tower resources and reactions. Rows that are already
 * fetched go to the row constructor, so joined results become Type objects without a second query.
 */
using System.Collections.Generic;

namespace Eve.Data
{
	/// <summary>
	/// The Types table acts as the template for all items living in Eve Online. All characteristics about that item (components, about/description text, mass, volume, etc.) are contained in the Types tables or in tables related with this one.
	/// </summary>
	public class Type : EveProperty
	{
		private int groupId;

		private string typeName;

		private string description;

		private int graphicId;

		private double radius;

		private double mass;

		private double volume;

		private double capacity;

		private int portionSize;

		private int raceId;

		private double basePrice;

		private bool published;

		private int marketGroupId;

		private double chanceOfDuplicating;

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

		public string Name
		{
			 get { return typeName; }
		}

		public string Description
		{
			 get { return description; }
		}

		private Graphic graphic;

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

		public double Raidus
		{
			 get { return radius; }
		}

		public double Mass
		{
			 get { return mass; }
		}

		public double Volume
		{
			 get { return volume; }
		}

		public double Capacity
		{
			 get { return capacity; }
		}

		public int PortionSize
		{
			 get { return portionSize; }
		}

		private Race race;

		public Race Race
		{
			 get
			 {
				 if (race == null)
				 {
					 race = new Race(db, raceId);
				 }
				return race;
			 }
		}

		public double BasePrice
		{
			 get { return basePrice; }
		}

		public bool Published
		{
			 get { return published; }
		}

		private MarketGroup marketGroup;

		public MarketGroup MarketGroup
		{
			 get
			 {
				 if (marketGroup == null)
				 {
					 marketGroup = new MarketGroup(db, marketGroupId);
				 }
				return marketGroup;
			 }
		}

		public double ChanceOfDuplicating
		{
			 get { return chanceOfDuplicating; }
		}

		/// <summary>
		/// Stays null when this type has no invMetaTypes row. Because null also marks "not yet
		/// loaded", the query runs again on every read in that case.
		/// </summary>
		private Type metaTypeParent;

		public Type MetaTypeParent
		{
			 get
			 {
				 if (metaTypeParent == null)
				 {
					 // Joins on parentTypeID so the returned row is the parent's own invTypes row.
					 // For example, if this type's invMetaTypes row has parentTypeID 10, the
					 // result is type 10.
					 DbDataRow dr = db.ExecuteSingle("SELECT invTypes.* FROM invTypes, invMetaTypes WHERE invTypes.typeID=invMetaTypes.parentTypeID AND invMetaTypes.typeID=" + Id);
					 if (dr != null)
					 {
						 metaTypeParent = new Type(dr);
					 }
				 }
				return metaTypeParent;
			 }
		}

		private List<Type> metaTypeChildren;

		public List<Type> MetaTypeChildren
		{
			 get
			 {
				 if (metaTypeChildren == null)
				 {
					 metaTypeChildren = new List<Type>();
					 // The reverse join: it takes rows whose parentTypeID is this Id and builds
					 // each one straight from its invTypes row. An empty list means no children
					 // and is cached, unlike a missing parent.
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT invTypes.* FROM invTypes, invMetaTypes WHERE invTypes.typeID=invMetaTypes.typeID AND invMetaTypes.parentTypeID=" + Id))
					 {
						 metaTypeChildren.Add(new Type(dr));
					 }
				 }
				return metaTypeChildren;
			 }
		}

		private MetaGroup metaGroup;

		public MetaGroup MetaGroup
		{
			 get
			 {
				 if (metaGroup == null)
				 {
					 // As with MetaTypeParent, a type with no invMetaTypes row leaves this null
					 // and re-queries on the next read.
					 DbDataRow dr = db.ExecuteSingle("SELECT invMetaGroups.* FROM invMetaGroups, invMetaTypes WHERE invMetaGroups.metaGroupID=invMetaTypes.metaGroupID AND invMetaTypes.typeID=" + Id);
					 if (dr != null)
					 {
						 metaGroup = new MetaGroup(dr);
					 }
				 }
				return metaGroup;
			 }
		}

		private List<TypeAttribute> attributes;

		public List<TypeAttribute> Attributes
		{
			 get
			 {
				 if (attributes == null)
				 {
					 attributes = new List<TypeAttribute>();
					 // Each attribute gets this instance as its owner, so the rows need no further
					 // lookup of the type.
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM dgmTypeAttributes WHERE typeID=" + Id))
					 {
						 attributes.Add(new TypeAttribute(dr, this));
					 }
				 }
				return attributes;
			 }
		}

		private List<TypeEffect> effects;

		public List<TypeEffect> Effects
		{
			 get
			 {
				 if (effects == null)
				 {
					 effects = new List<TypeEffect>();
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM dgmTypeEffects WHERE typeID=" + Id))
					 {
						 effects.Add(new TypeEffect(dr, this));
					 }
				 }
				return effects;
			 }
		}

		private Dictionary<RAMActivity, List<TL2MaterialForTypeWithActivity>> tl2Materials;

		/// <summary>
		/// The required materials of each activity, in row order; lookups depend on RAMActivity key
		/// equality.
		/// </summary>
		public Dictionary<RAMActivity, List<TL2MaterialForTypeWithActivity>> TL2Materials
		{
			 get
			 {
				 if (tl2Materials == null)
				 {
					 tl2Materials = new Dictionary<RAMActivity, List<TL2MaterialForTypeWithActivity>>();
					 // Rows are grouped by their Activity, and a list is created the first time an
					 // activity appears; within each list, rows keep query order. For example,
					 // rows with activities A, B, A give A rows 1 and 3, and B row 2.
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM TL2MaterialsForTypeWithActivity WHERE typeID=" + Id))
					 {
						 TL2MaterialForTypeWithActivity tmfr = new TL2MaterialForTypeWithActivity(dr, this);
						 if (!tl2Materials.ContainsKey(tmfr.Activity))
							 tl2Materials[tmfr.Activity] = new List<TL2MaterialForTypeWithActivity>();
						 tl2Materials[tmfr.Activity].Add(tmfr);
					 }
				 }
				return tl2Materials;
			 }
		}

		private List<ControlTowerResource> ctResources;

		public List<ControlTowerResource> ControlTowerResources
		{
			 get
			 {
				 if (ctResources == null)
				 {
					 ctResources = new List<ControlTowerResource>();
					 // Matches on controlTowerTypeID, so the list fills only for types that appear
					 // in that column.
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM invControlTowerResources WHERE controlTowerTypeID=" + Id))
					 {
						 ctResources.Add(new ControlTowerResource(dr, this));
					 }
				 }
				return ctResources;
			 }
		}

		private List<TypeReaction> reactionTypes;

		public List<TypeReaction> ReactionTypes
		{
			 get
			 {
				 if (reactionTypes == null)
				 {
					 reactionTypes = new List<TypeReaction>();
					 // Matches on reactionTypeID, so this lists the rows in which this type is the
					 // reaction itself.
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM invTypeReactions WHERE reactionTypeID=" + Id))
					 {
						 reactionTypes.Add(new TypeReaction(dr, this));
					 }
				 }
				return reactionTypes;
			 }
		}

		internal Type(DbDataRow dr) : base(dr.Database, EvePropertyType.Type, (int)dr["typeID"])
		{
			Fill(dr);
		}

		/// <summary>
		/// Loads the row by typeID; the joins elsewhere use the row constructor to avoid this extra
		/// query.
		/// </summary>
		internal Type(Database db, int id) : base(db, EvePropertyType.Type, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM invTypes WHERE typeID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			groupId = (int)dr["groupID"];
			typeName = (string)dr["typeName"];
			description = (string)dr["description"];
			graphicId = (int)dr["graphicID"];
			radius = (double)dr["radius"];
			mass = (double)dr["mass"];
			volume = (double)dr["volume"];
			capacity = (double)dr["capacity"];
			portionSize = (int)dr["portionSize"];
			raceId = (int)dr["raceID"];
			basePrice = (double)dr["basePrice"];
			published = (bool)dr["published"];
			marketGroupId = (int)dr["marketGroupID"];
			chanceOfDuplicating = (double)dr["chanceOfDuplicating"];
		}
	}
}
