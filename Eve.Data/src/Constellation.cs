/*
 * Wraps one mapConstellations row. Fill copies every column into fields. The coordinate triples
 * become Vector objects on the first read of Location, Minimum and Maximum, and Region and Faction
 * are built from their ids on first read. Jumps reads mapConstellationJumps once and lists the
 * neighbouring constellations.
 */
using System;
using System.Collections.Generic;

namespace Eve.Data
{
	public class Constellation : EveObject
	{
		private int regionId;

		private string constellationName;

		private double x;

		private double y;

		private double z;

		private double xMin;

		private double yMin;

		private double zMin;

		private double xMax;

		private double yMax;

		private double zMax;

		private int factionId;

		private double radius;

		private DateTime sovereigntyDateTime;

		private int allianceId;

		private DateTime graceDateTime;

		private Region region;

		private Faction faction;

		/// <summary>
		/// Location, Minimum and Maximum are each built once from their three coordinates, and the
		/// same Vector is returned afterwards.
		/// </summary>
		private Vector location;

		private Vector minimum;

		private Vector maximum;

		public string Name
		{
			 get { return constellationName; }
		}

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

		public Vector Minimum
		{
			 get
			 {
				 if (minimum == null)
				 {
					 minimum = new Vector(xMin, yMin, zMin);
				 }
				return minimum;
			 }
		}

		public Vector Maximum
		{
			 get
			 {
				 if (maximum == null)
				 {
					 maximum = new Vector(xMax, yMax, zMax);
				 }
				return maximum;
			 }
		}

		public double Radius
		{
			 get { return radius; }
		}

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

		public Faction Faction
		{
			 get
			 {
				 if (faction == null)
				 {
					 faction = new Faction(db, factionId);
				 }
				return faction;
			 }
		}

		public DateTime SovereigntyDateTime
		{
			 get { return sovereigntyDateTime; }
		}

		/// <summary>
		/// Only the raw id is exposed; no alliance object is built here.
		/// </summary>
		public int AllianceId
		{
			 get { return allianceId; }
		}

		public DateTime GraceDateTime
		{
			 get { return graceDateTime; }
		}

		private List<Constellation> jumps;

		/// <summary>
		/// Lists constellations one jump away, following rows whose fromConstellationID is this Id.
		/// Each neighbour is loaded with its own query by id, so a constellation with n jumps costs
		/// n+1 queries on first read.
		/// </summary>
		public List<Constellation> Jumps
		{
			 get
			 {
				 if (jumps == null)
				 {
					 jumps = new List<Constellation>();
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM mapConstellationJumps WHERE fromConstellationID=" + Id))
					 {
						 jumps.Add(new Constellation(db, (int)dr["toConstellationID"]));
					 }
				 }
				return jumps;
			 }
		}

		internal Constellation(DbDataRow dr) : base(dr.Database, EveObjectType.Constellation, (int)dr["constellationID"])
		{
			Fill(dr);
		}

		/// <summary>
		/// Loads the row by id; the other constructor takes a row that was already fetched.
		/// </summary>
		internal Constellation(Database db, int id) : base(db, EveObjectType.Constellation, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM mapConstellations WHERE constellationID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			regionId = (int)dr["regionID"];
			constellationName = (string)dr["constellationName"];
			x = (double)dr["x"];
			y = (double)dr["y"];
			z = (double)dr["z"];
			xMin = (double)dr["xMin"];
			yMin = (double)dr["yMin"];
			zMin = (double)dr["zMin"];
			xMax = (double)dr["xMax"];
			yMax = (double)dr["yMax"];
			zMax = (double)dr["zMax"];
			factionId = (int)dr["factionID"];
			radius = (double)dr["radius"];
			// The casts require both date columns to hold DateTime values.
			sovereigntyDateTime = (DateTime)dr["sovereigntyDateTime"];
			allianceId = (int)dr["allianceID"];
			graceDateTime = (DateTime)dr["graceDateTime"];
		}
	}
}
