/*
 * Wraps one row of invBlueprintTypes, copying its numeric columns into fields when built from a
 * fetched row or by id. The parent blueprint and the product Type are kept as ids, loaded on first
 * access, then cached.
 */
using System;

namespace Eve.Data {
  public class BlueprintType : EveProperty {
    /// <summary>
    /// Zero here means the blueprint has no parent; Parent checks for it before building anything.
    /// </summary>
    private int parentBlueprintTypeId;
    private int productTypeId;
    private int productionTime;
    private int techLevel;
    private int researchProductivityTime;
    private int researchMaterialTime;
    private int researchCopyTime;
    private int researchTechTime;
    private int productivityModifier;
    private int materialModifier;
    private int wasteFactor;
    private double chanceOfReverseEngineering;
    private int maxProductionLimit;

    private BlueprintType parentBlueprintType;
    private Type productType;

    /// <summary>
    /// Gets the parent BlueprintType of this one.  May be null if there is no ancestor.
    /// </summary>
    public BlueprintType Parent {
      get {
        // With parentBlueprintTypeId 0 the condition fails and Parent returns null. With, say, 42,
        // the first read loads blueprint 42 and later reads return that instance. Reading Parent
        // repeatedly climbs the chain, loading one new level each time.
        if(parentBlueprintTypeId != 0 && parentBlueprintType == null)
          parentBlueprintType = new BlueprintType(db, parentBlueprintTypeId);
        return parentBlueprintType;
      }
    }

    public Type Product {
      get {
        // Unlike Parent there is no zero check, so any stored id is passed to the Type constructor
        // on the first read.
        if(productType == null)
          productType = new Type(db, productTypeId);
        return productType;
      }
    }

    public int ProductionTime {
      get { return productionTime; }
    }

    public int TechLevel {
      get { return techLevel; }
    }

    public int ResearchProductivityTime {
      get { return researchProductivityTime; }
    }

    public int ResearchMaterialTime {
      get { return researchMaterialTime; }
    }

    public int ResearchTechTime {
      get { return researchTechTime; }
    }

    public int ProductivityModifier {
      get { return productivityModifier; }
    }

    public int MaterialModifier {
      get { return materialModifier; }
    }

    public int WasteFactor {
      get { return wasteFactor; }
    }

    public double ChanceOfReverseEngineering {
      get { return chanceOfReverseEngineering; }
    }

    public int MaxProductionLimit {
      get { return maxProductionLimit; }
    }

    /// <summary>
    /// Takes the id from blueprintTypeID in the given row without querying again.
    /// </summary>
    internal BlueprintType(DbDataRow dr) : base(dr.Database, EvePropertyType.BlueprintType, (int)dr["blueprintTypeID"]) {
      Fill(dr);
    }

    internal BlueprintType(Database db, int id) : base(db, EvePropertyType.BlueprintType, id) {
      Fill(db.ExecuteSingle("SELECT * FROM invBlueprintTypes WHERE blueprintTypeID="+id));
    }

    /// <summary>
    /// Casts must match the stored column types exactly; chanceOfReverseEngineering is read as
    /// double, the rest as int.
    /// </summary>
    private void Fill(DbDataRow dr) {
      parentBlueprintTypeId = (int)dr["parentBlueprintTypeID"];
      productTypeId = (int)dr["productTypeID"];
      productionTime = (int)dr["productionTime"];
      techLevel = (int)dr["techLevel"];
      researchProductivityTime = (int)dr["researchProductivityTime"];
      researchMaterialTime = (int)dr["researchMaterialTime"];
      researchCopyTime = (int)dr["researchCopyTime"];
      researchTechTime = (int)dr["researchTechTime"];
      productivityModifier = (int)dr["productivityModifier"];
      materialModifier = (int)dr["materialModifier"];
      wasteFactor = (int)dr["wasteFactor"];
      chanceOfReverseEngineering = (double)dr["chanceOfReverseEngineering"];
      maxProductionLimit = (int)dr["maxProductionLimit"];
    }
  }
}
