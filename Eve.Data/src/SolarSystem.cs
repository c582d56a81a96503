using System;
using System.Collections.Generic;

namespace Eve.Data {
  /// <summary>
  /// A collection of Planets, Moons, Belts, etc.  Basically a star system.
  /// </summary>
  public class SolarSystem : EveObject {
    private int regionId;
    private int constellationId;
    private string solarSystemName;
    private double x;
    private double y;
    private double z;
    private double xMax;
    private double yMax;
    private double zMax;
    private double xMin;
    private double yMin;
    private double zMin;
    private double luminosity;
    private bool border;
    private bool fringe;
    private bool corridor;
    private bool hub;
    private bool international;
    private bool regional;
    private bool constellationCapital;
    private double security;
    private int factionId;
    private double radius;
    private int sunTypeId;
    private string securityClass;
    private int allianceId;
    private int sovereigntyLevel;
    private DateTime sovereigntyDateTime;

    private Region region;
    private Constellation constellation;
    private Faction faction;
    private Type sun;
    private EveObject alliance;
    /// <summary>
    /// Jumps and SecurityRatings stay null until first read. After that the same lists are
    /// returned.
    /// </summary>
    private List<SolarSystem> jumps;
    private List<SecurityRating> securityRatings;

    /// <summary>
    /// Returns the Region that houses this solar system
    /// </summary>
    public Region Region {
      get {
        if(region == null) region = new Region(db, regionId);
        return region;
      }
    }

    /// <summary>
    /// Returns the Constellation that houses this solar system
    /// </summary>
    public Constellation Constellation {
      get {
        if(constellation == null) constellation = new Constellation(db, constellationId);
        return constellation;
      }
    }

    /// <summary>
    /// Returns the name of the solar system
    /// </summary>
    public string Name {
      get { return solarSystemName; }
    }

    /// <summary>
    /// Gets the location of the center of the solar system
    /// </summary>
    public Vector Location {
      // A new Vector is built on every call, unlike Station.Location, which caches its Vector.
      get { return new Vector(x, y, z); }
    }

    /// <summary>
    /// Gets the smallest location any body of this solar system is found at
    /// </summary>
    public Vector Minimum {
      // Together with Maximum this bounds the system. Each call returns a new Vector.
      get { return new Vector(xMin, yMin, zMin); }
    }

    /// <summary>
    /// Gets the largest location any object of this solar system is found at
    /// </summary>
    public Vector Maximum {
      get { return new Vector(xMax, yMax, zMax); }
    }

    /// <summary>
    /// The luminosity of the solar system
    /// </summary>
    public double Luminosity {
      get { return luminosity; }
    }

    /// <summary>
    /// Is this solar system on the border?
    /// </summary>
    public bool Border {
      get { return border; }
    }

    /// <summary>
    /// Is this solar system a fringe?
    /// </summary>
    public bool Fringe {
      get { return fringe; }
    }

    /// <summary>
    /// Is this solar system in the corridor?
    /// </summary>
    public bool Corridor {
      get { return corridor; }
    }

    /// <summary>
    /// Is this solar system a hub?
    /// </summary>
    public bool Hub {
      get { return hub; }
    }

    public bool International {
      get { return international; }
    }

    public bool Regional {
      get { return regional; }
    }

    /// <summary>
    /// Is this solar system the capital solar system of the constellation?
    /// </summary>
    public bool ConstellationCapital {
      get { return constellationCapital; }
    }

    /// <summary>
    /// The security rating of this solar system.
    /// </summary>
    public double Security {
      get { return security; }
    }

    /// <summary>
    /// Faction that controls this solar system
    /// </summary>
    public Faction Faction {
      get {
        if(faction == null) faction = new Faction(db, factionId);
        return faction;
      }
    }

    /// <summary>
    /// Radius of this solar system
    /// </summary>
    public double Radius {
      get { return radius; }
    }

    /// <summary>
    /// Type that defines the sun for this solar system
    /// </summary>
    public Type Sun {
      get {
        if(sun == null) sun = new Type(db, sunTypeId);
        return sun;
      }
    }

    /// <summary>
    /// Formal name of this security class
    /// </summary>
    public string SecurityClass {
      get { return securityClass; }
    }

    /// <summary>
    /// Returns the alliance which controls the solar system
    /// </summary>
    public EveObject Alliance {
      get {
        // The result is cached only when it is not null. A null result means the lookup is
        // repeated on the next access.
        if(alliance == null) alliance = EveData.GetObject(db, allianceId);
        return alliance;
      }
    }

    /// <summary>
    /// List of all adjacent solar systems
    /// </summary>
    public List<SolarSystem> Jumps {
      get {
        if(jumps == null) {
          // Built once per instance from the jump rows leaving this system.
          jumps = new List<SolarSystem>();
          string query = "SELECT * FROM mapSolarSystemJumps WHERE fromSolarSystemID=" + Id;
          foreach(DbDataRow dr in db.ExecuteQuery(query)) {
            // Each neighbour runs its own query, one per jump. A neighbour does not load its own
            // jumps, so cycles in the jump map do not recurse.
            jumps.Add(new SolarSystem(db, (int)dr["toSolarSystemID"]));
          }
        }
        // Neighbours are new instances that are not shared with other systems' lists. Compare them
        // with Equals, which matches by id.
        return jumps;
      }
    }

    /// <summary>
    /// List of all adjacent solar systems with security level printed above jump point
    /// </summary>
    public List<SecurityRating> SecurityRatings {
      get {
        if(securityRatings == null) {
          securityRatings = new List<SecurityRating>();
          string query = "SELECT * FROM mapSecurityRatings WHERE fromSolarSystemID=" + Id;
          foreach(DbDataRow dr in db.ExecuteQuery(query)) {
            // Each rating receives this system, which matches the fromSolarSystemID filter.
            securityRatings.Add(new SecurityRating(dr, this));
          }
        }
        return securityRatings;
      }
    }

    public int SovereigntyLevel {
      get { return sovereigntyLevel; }
    }

    public DateTime SovereigntyDateTime {
      get { return sovereigntyDateTime; }
    }

    /// <summary>
    /// The row must hold every mapSolarSystems column read by Fill, including the sovereignty
    /// fields.
    /// </summary>
    internal SolarSystem(DbDataRow dr) : base(dr.Database, EveObjectType.SolarSystem, (int)dr["solarSystemID"]) {
      Fill(dr);
    }

    internal SolarSystem(Database db, int id) : base(db, EveObjectType.SolarSystem, id) {
      Fill(db.ExecuteSingle("SELECT * FROM mapSolarSystems WHERE solarSystemID="+id));
    }

    /// <summary>
    /// A missing column, or one holding a different type, makes the cast throw and construction
    /// fail.
    /// </summary>
    private void Fill(DbDataRow dr) {
      regionId = (int)dr["regionID"];
      constellationId = (int)dr["constellationID"];
      solarSystemName = (string)dr["solarSystemName"];
      x = (double)dr["x"];
      y = (double)dr["y"];
      z = (double)dr["z"];
      xMin = (double)dr["xMin"];
      yMin = (double)dr["yMin"];
      zMin = (double)dr["zMin"];
      xMax = (double)dr["xMax"];
      yMax = (double)dr["yMax"];
      zMax = (double)dr["zMax"];
      luminosity = (double)dr["luminosity"];
      border = (bool)dr["border"];
      fringe = (bool)dr["fringe"];
      corridor = (bool)dr["corridor"];
      hub = (bool)dr["hub"];
      international = (bool)dr["international"];
      regional = (bool)dr["regional"];
      // ConstellationCapital is read from the column named constellation.
      constellationCapital = (bool)dr["constellation"];
      security = (double)dr["security"];
      factionId = (int)dr["factionID"];
      radius = (double)dr["radius"];
      sunTypeId = (int)dr["sunTypeID"];
      securityClass = (string)dr["securityClass"];
      // Kept only as an id. The alliance object is looked up when Alliance is read.
      allianceId = (int)dr["allianceID"];
      sovereigntyLevel = (int)dr["sovereigntyLevel"];
      sovereigntyDateTime = (DateTime)dr["sovereigntyDateTime"];
    }
  }
}
