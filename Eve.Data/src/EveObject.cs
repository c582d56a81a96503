namespace Eve.Data {
  /// <summary>
  /// EveObjects are any element that can be the to or from in a Universe Event
  /// </summary>
  public abstract class EveObject {
    private EveObjectType objectType;
    private int id;
    internal Database db;

    /// <summary>
    /// Returns the type of this EveObject
    /// </summary>
    public EveObjectType ObjectType {
      get { return objectType; }
    }

    /// <summary>
    /// Returns the ID of the EveObject
    /// </summary>
    public int Id {
      get { return id; }
    }

    internal EveObject(Database db, EveObjectType objectType, int id) {
      this.db = db;
      this.id = id;
      this.objectType = objectType;
    }

    /// <summary>
    /// Equal only when both have the same runtime class and the same id. A Station and a
    /// SolarSystem that both have id 5 never match.
    /// </summary>
    public override bool Equals(object obj) {
      if (object.ReferenceEquals(obj, null)) return false;
      if (obj.GetType() != GetType()) return false;
      // Instances of classes that do not derive directly from EveObject fail this check.
      if (obj.GetType() != typeof(EveObject) && obj.GetType().BaseType != typeof(EveObject)) return false;

      return id == ((EveObject)obj).id;
    }

    public override int GetHashCode() {
      return id;
    }
  }
}
