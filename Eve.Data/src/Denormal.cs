/*
 * Wraps one mapDenormalize row describing a placed object. It records the object's item, type,
 * group, solar system, constellation, region and orbit target, plus coordinates, radius, name,
 * security and indices. It has no base class, so it holds its own Database reference. Either
 * constructor sets that reference before Fill runs. Every linked object is built from its stored
 * id on first read and kept.
 */
using System;

namespace Eve.Data
{
	/// <summary>
	/// It is a denormalized representation of all the specific locations that can be part of the game. Any object that has a position in space and can be selected in the game will be part of this table.
	/// </summary>
	public class Denormal
	{
		/// <summary>
		/// Needed by every lazy property; both constructors set it before any of those properties
		/// can run.
		/// </summary>
		internal Database db;

		private int itemId;

		private int typeId;

		private int groupId;

		private int solarSystemId;

		private int constellationId;

		private int regionId;

		private int orbitId;

		private double x;

		private double y;

		private double z;

		private double radius;

		private string itemName;

		private double security;

		private int celestialIndex;

		private int orbitIndex;

		private EveObject item;

		public EveObject Item
		{
			 get
			 {
				 if (item == null)
				 {
					 // Resolved through EveData.GetObject from the id alone, because this class
					 // does not fix the item's kind; the result is typed as EveObject.
					 item = EveData.GetObject(db, itemId);
				 }
				return item;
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

		private SolarSystem solarSystem;

		public SolarSystem SolarSystem
		{
			 get
			 {
				 if (solarSystem == null)
				 {
					 solarSystem = new SolarSystem(db, solarSystemId);
				 }
				return solarSystem;
			 }
		}

		private Constellation constellation;

		public Constellation Constellation
		{
			 get
			 {
				 if (constellation == null)
				 {
					 constellation = new Constellation(db, constellationId);
				 }
				return constellation;
			 }
		}

		private Region region;

		public Region Region
		{
			 get
			 {
				 if (region == null)
				 {
					 region = new Region(db, regionId);
				 }
				return region;
			 }
		}

		private Vector location;

		public Vector Location
		{
			 get
			 {
				 if (location == null)
				 {
					 location = new Vector(x, y, z);
				 }
				return location;
			 }
		}

		public double Radius
		{
			 get { return radius; }
		}

		public string Name
		{
			 get { return itemName; }
		}

		public double Security
		{
			 get { return security; }
		}

		public int CelestialIndex
		{
			 get { return celestialIndex; }
		}

		public int OrbitIndex
		{
			 get { return orbitIndex; }
		}

		private Celestial orbit;

		public Celestial Orbit
		{
			 get
			 {
				 if (orbit == null)
				 {
					 orbit = new Celestial(db, orbitId);
				 }
				return orbit;
			 }
		}

		/// <summary>
		/// Takes the database from the row itself, so a row from any query on that database can
		/// seed the object.
		/// </summary>
		internal Denormal(DbDataRow dr)
		{
			db = dr.Database;
			Fill(dr);
		}

		internal Denormal(Database db, int id)
		{
			this.db = db;
			// The row is selected by itemID, and that same id is later used to resolve Item.
			Fill(db.ExecuteSingle("SELECT * FROM mapDenormalize WHERE itemID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			itemId = (int)dr["itemID"];
			typeId = (int)dr["typeID"];
			groupId = (int)dr["groupID"];
			solarSystemId = (int)dr["solarSystemID"];
			constellationId = (int)dr["constellationID"];
			regionId = (int)dr["regionID"];
			orbitId = (int)dr["orbitID"];
			x = (double)dr["x"];
			y = (double)dr["y"];
			z = (double)dr["z"];
			radius = (double)dr["radius"];
			itemName = (string)dr["itemName"];
			// Security is kept exactly as stored; no rounding or range check happens here.
			security = (double)dr["security"];
			celestialIndex = (int)dr["celestialIndex"];
			orbitIndex = (int)dr["orbitIndex"];
		}
	}
}
