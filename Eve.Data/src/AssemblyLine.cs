/*
 * Wraps one row of ramAssemblyLines as a read-only object. Fill copies the scalar columns into
 * fields when the object is built, either from a row the caller already fetched or by querying
 * that row by id. Related objects are held only as ids. Each is turned into an object the first
 * time its property is read, then kept in a field so later reads reuse the same instance.
 */
using System;

namespace Eve.Data {
  public class AssemblyLine : EveProperty {
    private int assemblyLineTypeId;
    private int containerId;
    private DateTime nextFreeTime;
    private int uiGroupingId;
    private double costInstall;
    private double costPerHour;
    private int restrictionMask;
    private double discountPerGoodStandingPoint;
    private double surchargePerBadStandingPoint;
    private double minimumStanding;
    private double minimumCharSecurity;
    private double minimumCorpSecurity;
    private double maximumCharSecurity;
    private double maximumCorpSecurity;
    private int ownerId;
    private int oldContainerId;
    private int oldOwnerId;
    private int activityId;

    /// <summary>
    /// Lazy caches for the id fields above; each stays null until its property is first read.
    /// </summary>
    private AssemblyLineType assemblyLineType;
    private EveObject container;
    private EveObject owner;
    private EveObject oldContainer;
    private EveObject oldOwner;
    private RAMActivity activity;

    public AssemblyLineType AssemblyLineType {
      get {
        // Loads the type by id on the first read; a second read returns the cached object without
        // building it again.
        if(assemblyLineType == null) assemblyLineType = new AssemblyLineType(db, assemblyLineTypeId);
        return assemblyLineType;
      }
    }

    public EveObject Container {
      get {
        // EveData.GetObject decides what kind of object the id refers to, so the property is typed
        // as the EveObject base. If that call returns null, the field stays null and the lookup
        // runs again on the next read.
        if(container == null) container = EveData.GetObject(db, containerId);
        return container;
      }
    }

    public DateTime NextFreeTime {
      get { return nextFreeTime; }
    }

    public int UIGrouping {
      get { return uiGroupingId; }
    }

    public double InstallCost {
      get { return costInstall; }
    }

    public double CostPerHour {
      get { return costPerHour; }
    }

    public int RestrictionMask {
      get { return restrictionMask; }
    }

    public double GoodStandingDiscount {
      get { return discountPerGoodStandingPoint; }
    }

    public double BadStandingSurcharge {
      get { return surchargePerBadStandingPoint; }
    }

    public double MinimumStanding {
      get { return minimumStanding; }
    }

    public double MinimumCharacterSecurity {
      get { return minimumCharSecurity; }
    }

    public double MinimumCorporationSecurity {
      get { return minimumCorpSecurity; }
    }

    public double MaximumCharacterSecurity {
      get { return maximumCharSecurity; }
    }

    public double MaximumCorporationSecurity {
      get { return maximumCorpSecurity; }
    }

    public EveObject Owner {
      get {
        if(owner == null) owner = EveData.GetObject(db, ownerId);
        return owner;
      }
    }

    public EveObject OldContainer {
      get {
        if(oldContainer == null) oldContainer = EveData.GetObject(db, oldContainerId);
        return oldContainer;
      }
    }

    public EveObject OldOwner {
      get {
        if(oldOwner == null) oldOwner = EveData.GetObject(db, oldOwnerId);
        return oldOwner;
      }
    }

    public RAMActivity Activity {
      get {
        if(activity == null) activity = new RAMActivity(db, activityId);
        return activity;
      }
    }

    /// <summary>
    /// Used when the row is already in hand, such as from a multi-row query; the id comes from
    /// assemblyLineID and no further query runs.
    /// </summary>
    internal AssemblyLine(DbDataRow dr) : base(dr.Database, EvePropertyType.AssemblyLine, (int)dr["assemblyLineID"]) {
      Fill(dr);
    }

    /// <summary>
    /// Fetches the single row whose assemblyLineID equals id; the id is joined into the SQL text as
    /// a number.
    /// </summary>
    internal AssemblyLine(Database db, int id) : base(db, EvePropertyType.AssemblyLine, id) {
      Fill(db.ExecuteSingle("SELECT * FROM ramAssemblyLines WHERE assemblyLineID=" + id));
    }

    /// <summary>
    /// Each cast needs the column to hold exactly that type. A null or differently typed value
    /// makes the unboxing cast throw, and the object is not built.
    /// </summary>
    private void Fill(DbDataRow dr) {
      assemblyLineTypeId = (int)dr["assemblyLineTypeID"];
      containerId = (int)dr["containerID"];
      nextFreeTime = (DateTime)dr["nextFreeTime"];
      uiGroupingId = (int)dr["UIGroupingID"];
      costInstall = (double)dr["costInstall"];
      costPerHour = (double)dr["costPerHour"];
      restrictionMask = (int)dr["restrictionMask"];
      discountPerGoodStandingPoint = (double)dr["discountPerGoodStandingPoint"];
      surchargePerBadStandingPoint = (double)dr["surchargePerBadStandingPoint"];
      minimumStanding = (double)dr["minimumStanding"];
      minimumCharSecurity = (double)dr["minimumCharSecurity"];
      minimumCorpSecurity = (double)dr["minimumCorpSecurity"];
      maximumCharSecurity = (double)dr["maximumCharSecurity"];
      maximumCorpSecurity = (double)dr["maximumCorpSecurity"];
      ownerId = (int)dr["ownerID"];
      oldContainerId = (int)dr["oldContainerID"];
      oldOwnerId = (int)dr["oldOwnerID"];
      activityId = (int)dr["activityID"];
    }
  }
}
