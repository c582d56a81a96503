using System;
using System.Collections.Generic;

namespace Eve.Data {
  /// <summary>
  /// An EVE Online station located in a solar system
  /// </summary>
  public class Station : EveObject {
    private int security;
    private double dockingCostPerVolume;
    private double maxShipVolumeDockable;
    private int officeRentalCost;
    private int operationId;
    private int stationTypeId;
    private int corporationId;
    private int solarSystemId;
    private int constellationId;
    private int regionId;
    private string stationName;
    private double x;
    private double y;
    private double z;
    private double reprocessingEfficiency;
    private double reprocessingStationsTake;
    private double reprocessingHangarFlag;
    private DateTime capitalStation;
    private DateTime ownershipDateTime;
    private int upgradeLevel;
    private int customServiceMask;

    /// <summary>
    /// These start null and are built on first access from the ids stored by Fill. Each build runs
    /// its own query.
    /// </summary>
    private Operation operation;
    private StationType stationType;
    private Corporation corporation;
    private SolarSystem solarSystem;
    private Constellation constellation;
    private Region region;
    private Vector location;
    /// <summary>
    /// Stays null until AssemblyLines is first read. After that it holds the same dictionary for
    /// the life of the object.
    /// </summary>
    private Dictionary<AssemblyLineType, AssemblyLineStation> assemblyLines = null;

    /// <summary>
    /// Returns the security status of the station
    /// </summary>
    public int Security {
      get { return security; }
    }

    /// <summary>
    /// Returns the docking costs per cubic volume
    /// </summary>
    public double DockingCostPerVolume {
      get { return dockingCostPerVolume; }
    }

    /// <summary>
    /// Gets the maximum amount of volume that a ship is allowed to have while docked
    /// </summary>
    public double MaxShipVolumeDockable {
      get { return maxShipVolumeDockable; }
    }

    /// <summary>
    /// Gets the cost of office rentals per month
    /// </summary>
    public int OfficeRentalCost {
      get { return officeRentalCost; }
    }

    /// <summary>
    /// Gets the type of operation on this station
    /// </summary>
    public Operation Operation {
      get {
        if(operation == null) operation = new Operation(db, operationId);
        return operation;
      }
    }

    /// <summary>
    /// Gets the type of station
    /// </summary>
    public StationType StationType {
      get {
        if(stationType == null) stationType = new StationType(db, stationTypeId);
        return stationType;
      }
    }

    /// <summary>
    /// Gets the corporation that owns the station
    /// </summary>
    public Corporation Corporation {
      get {
        if(corporation == null) corporation = new Corporation(db, corporationId);
        return corporation;
      }
    }

    /// <summary>
    /// Gets the solar system that houses the station
    /// </summary>
    public SolarSystem SolarSystem {
      get {
        if(solarSystem == null) solarSystem = new SolarSystem(db, solarSystemId);
        return solarSystem;
      }
    }

    /// <summary>
    /// Gets the constellation that houses the station
    /// </summary>
    public Constellation Constellation {
      get {
        if(constellation == null) constellation = new Constellation(db, constellationId);
        return constellation;
      }
    }

    /// <summary>
    /// Gets the region that houses the station
    /// </summary>
    public Region Region {
      get {
        if(region == null) region = new Region(db, regionId);
        return region;
      }
    }

    /// <summary>
    /// Gets the name of the station
    /// </summary>
    public string Name {
      get { return stationName; }
    }

    /// <summary>
    /// Gets the location of the station
    /// </summary>
    public Vector Location {
      get {
        // Built from the coordinates read in Fill and then kept, so later reads return the same
        // Vector instance.
        if(location == null) location = new Vector(x, y, z);
        return location;
      }
    }

    /// <summary>
    /// Gets the reprocessing efficiency of this station
    /// </summary>
    public double ReprocessingEfficiency {
      get { return reprocessingEfficiency; }
    }

    /// <summary>
    /// Gets the reprocessing level of the stations take
    /// </summary>
    public double ReprocessingStationsTake {
      get { return reprocessingStationsTake; }
    }

    /// <summary>
    /// Gets the ProcessingHangarFlag
    /// </summary>
    public double ReprocessingHangarFlag {
      get { return reprocessingHangarFlag; }
    }

    /// <summary>
    /// Gets the assembly lines in this Station
    /// </summary>
    public Dictionary<AssemblyLineType, AssemblyLineStation> AssemblyLines {
      get {
        // Loaded only once. An empty result still leaves a cached empty dictionary, so the query
        // is not repeated.
        if(assemblyLines == null) {
          assemblyLines = new Dictionary<AssemblyLineType, AssemblyLineStation>();
		  string query = "SELECT * " +
						 "FROM ramAssemblyLineStations " +
						 "WHERE stationID="+Id;
		  foreach(DbDataRow dr in db.ExecuteQuery(query)) {
            AssemblyLineStation rs = new AssemblyLineStation(dr, this);
			// Keyed by line type. If two rows share a type, the row read last replaces the earlier
			// one.
			assemblyLines[rs.AssemblyLineType] = rs;
		  }
		}
		// Callers receive the cached dictionary itself, so any change they make is seen by every
		// later reader.
		return assemblyLines;
      }
    }

    public DateTime CapitalStation {
      get { return capitalStation; }
    }

    /// <summary>
    /// Gets the creation data of the station
    /// </summary>
    public DateTime OwnershipDateTime {
      get {
        return ownershipDateTime;
      }
    }

    /// <summary>
    /// The UpgradeLevel of the Station
    /// </summary>
    public int UpgradeLevel {
      get { return upgradeLevel; }
    }

    /// <summary>
    /// CustomServiceMask of this Station.  This is used to determine which
    /// services are available through a bitmask.
    /// </summary>
    public int CustomServiceMask {
      get { return customServiceMask; }
    }

    /// <summary>
    /// The row must carry every staStations column that Fill reads. The id comes from its stationID
    /// column.
    /// </summary>
    internal Station(DbDataRow dr) : base(dr.Database, EveObjectType.Station, (int)dr["stationID"]) {
      Fill(dr);
    }

    internal Station(Database db, int id) : base(db, EveObjectType.Station, id) {
      // Runs one query per construction. Related objects are not loaded here.
      Fill(db.ExecuteSingle("SELECT * FROM staStations WHERE stationID="+id));
    }

    /// <summary>
    /// Each column must be present and hold exactly the type it is cast to, or the constructor
    /// throws.
    /// </summary>
    private void Fill(DbDataRow dr) {
      security = (int)dr["security"];
      dockingCostPerVolume = (double)dr["dockingCostPerVolume"];
      maxShipVolumeDockable = (double)dr["maxShipVolumeDockable"];
      officeRentalCost = (int)dr["officeRentalCost"];
      operationId = (int)dr["operationID"];
      stationTypeId = (int)dr["stationTypeID"];
      corporationId = (int)dr["corporationID"];
      solarSystemId = (int)dr["solarSystemID"];
      constellationId = (int)dr["constellationID"];
      regionId = (int)dr["regionID"];
      stationName = (string)dr["stationName"];
      x = (double)dr["x"];
      y = (double)dr["y"];
      z = (double)dr["z"];
      reprocessingEfficiency = (double)dr["reprocessingEfficiency"];
      reprocessingStationsTake = (double)dr["reprocessingStationsTake"];
      reprocessingHangarFlag = (double)dr["reprocessingHangarFlag"];
      capitalStation = (DateTime)dr["capitalStation"];
      ownershipDateTime = (DateTime)dr["ownershipDateTime"];
      upgradeLevel = (int)dr["upgradeLevel"];
      customServiceMask = (int)dr["customServiceMask"];
    }
  }
}
