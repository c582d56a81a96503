/*
 * Holds one mapRegions row: name, centre, bounding box corners, radius and faction id. The three
 * Vectors and the Faction are built from the stored fields on first read and cached. Jumps reads
 * mapRegionJumps for this region and builds each neighbour with the id constructor, which runs its
 * own ExecuteSingle on mapRegions.
 */
using System.Collections.Generic;

namespace Eve.Data
{
	public class Region : EveObject
	{
		private string regionName;
		private double x;
		private double y;
		private double z;
		private double xMax;
		private double yMax;
		private double zMax;
		private double xMin;
		private double yMin;
		private double zMin;
		private int factionId;
		private double radius;

		private Faction faction;
		private Vector location;
		private Vector minimum;
		private Vector maximum;
		private List<Region> jumps;

		public string Name
		{
			get
			{
				return regionName;
			}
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
			get
			{
				return radius;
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

		public List<Region> Jumps
		{
			get
			{
				if (jumps == null)
				{
					jumps = new List<Region>();

					string query = "SELECT * FROM mapRegionJumps WHERE fromRegionID=" + Id;
					// For a region with 3 jump rows, the first read of Jumps runs 1 query here and
					// 3 more, one per neighbour Region. Later reads return the cached list.
					foreach (DbDataRow dr in db.ExecuteQuery(query))
					{
						jumps.Add(new Region(db, (int)dr["toRegionID"]));
					}
				}

				return jumps;
			}
		}

		internal Region(DbDataRow dr)
			: base(dr.Database, EveObjectType.Region, (int)dr["regionID"])
		{
			Fill(dr);
		}

		internal Region(Database db, int id)
			: base(db, EveObjectType.Region, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM mapRegions WHERE regionID=" + id));
		}

		/// <summary>
		/// NULL coordinates or a NULL factionID become 0 through DbObject's conversions.
		/// </summary>
		private void Fill(DbDataRow dr)
		{
			regionName = (string)dr["regionName"];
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
		}
	}
}
