using System;

namespace Eve.Data {
  /// <summary>
  /// All non-universe event based objects must implement this class.  
  /// This object stores key-value information for complex objects such
  /// as Type which stores a vast amount of information on a specific Ship
  /// Module that is represented by the Type.
  /// </summary>
  public abstract class EveProperty {
    private EvePropertyType propertyType;
    private int id;

    internal Database db;

    /// <summary>
    /// Returns the type of the property
    /// </summary>
    public EvePropertyType PropertyType {
      get { return propertyType; }
    }

    /// <summary>
    /// The property's unique id
    /// </summary>
    public int Id {
      get { return id; }
    }

    internal EveProperty(Database db, EvePropertyType propertyType, int id) {
      this.db = db;
      this.propertyType = propertyType;
      this.id = id;
    }

    /// <summary>
    /// Unlike EveObject, equality also compares propertyType. Both the runtime class and the (type,
    /// id) pair must match.
    /// </summary>
    public override bool Equals(object obj) {
      if(object.ReferenceEquals(obj, null)) return false;
      if(obj.GetType() != GetType()) return false;
      if(obj.GetType() != typeof(EveProperty) && obj.GetType().BaseType != typeof(EveProperty)) return false;

      return propertyType == ((EveProperty)obj).propertyType && id == ((EveProperty)obj).id;
    }

    /// <summary>
    /// Hashing by id alone agrees with Equals, because equal properties always share an id.
    /// </summary>
    public override int GetHashCode() {
      return id;
    }
  }
}
