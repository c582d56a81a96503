using System;
using Eve.Data;
using System.Collections.Generic;

namespace Eve.Data {
  /// <summary>
  /// A group that contains similar types of items
  /// </summary>
  public class Group : EveProperty {
    private int categoryId;
    private string groupName;
    private string description;
    private int graphicId;
    private bool useBasePrice;
    private bool allowManufacture;
    private bool allowRecycler;
    private bool anchored;
    private bool anchorable;
    private bool fittableNonSingleton;
    private bool published;

    private Category category;
    private Graphic graphic;
    private List<Type> types;

    /// <summary>
    /// The Category that this group belongs to
    /// </summary>
    public Category Category {
      get {
        // Category and Graphic are built on first access and kept. Each construction runs one
        // query.
        if(category == null) category = new Category(db, categoryId);
        return category;
      }
    }

    /// <summary>
    /// The name of the group
    /// </summary>
    public string Name {
      get { return groupName; }
    }

    /// <summary>
    /// The description of the group
    /// </summary>
    public string Description {
      get { return description; }
    }

    /// <summary>
    /// The graphic that represents the group
    /// </summary>
    public Graphic Graphic {
      get {
        if(graphic == null) graphic = new Graphic(db, graphicId);
        return graphic;
      }
    }

    /// <summary>
    /// Use the group's base price as a default
    /// </summary>
    public bool UseBasePrice {
      get { return useBasePrice; }
    }

    /// <summary>
    /// Allow Manufacturing of this group
    /// </summary>
    public bool AllowManufacture {
      get { return allowManufacture; }
    }

    /// <summary>
    /// Allow automatic recycling of this group
    /// </summary>
    public bool AllowRecycler {
      get { return allowRecycler; }
    }

    /// <summary>
    /// Is this group anchored?
    /// </summary>
    public bool Anchored {
      get { return anchored; }
    }

    /// <summary>
    /// Can this group be anchored?
    /// </summary>
    public bool Anchorable {
      get { return anchorable; }
    }

    /// <summary>
    /// Can more than 1 of this group be attached?
    /// </summary>
    public bool FittableNonSingleton {
      get { return fittableNonSingleton; }
    }

    /// <summary>
    /// The Types in this group
    /// </summary>
    public List<Type> Types {
      get { 
        // Every matching invTypes row becomes a Type, so a large group loads all of its types in
        // one query on first read.
        if(types == null) {
          types = new List<Type>();
          string query = "SELECT * FROM invTypes WHERE groupID=" + Id;
          foreach(DbDataRow dr in db.ExecuteQuery(query)) {
            // Each Type is filled from its own row; no per-type query is run here.
            types.Add(new Type(dr));
          }
        }
        // The same list is returned on every call, and it is empty if the group has no types.
        return types;
      }
    }

    /// <summary>
    /// Is this group published?
    /// </summary>
    public bool Published {
      get { return published; }
    }

    /// <summary>
    /// The row must hold the groupID column and every column Fill reads.
    /// </summary>
    internal Group(DbDataRow dr) : base(dr.Database, EvePropertyType.Group, (int)dr["groupID"]) {
      Fill(dr);
    }

    internal Group(Database db, int id) : base(db, EvePropertyType.Group, id) {
      Fill(db.ExecuteSingle("SELECT * FROM invGroups WHERE groupID="+id));
    }

    /// <summary>
    /// The flag columns are cast straight to bool, so they must already be bool values; a boxed
    /// integer cannot be cast to bool.
    /// </summary>
    private void Fill(DbDataRow dr) {
      categoryId = (int)dr["categoryID"];
      groupName = (string)dr["groupName"];
      description = (string)dr["description"];
      graphicId = (int)dr["graphicID"];
      useBasePrice = (bool)dr["useBasePrice"];
      allowManufacture = (bool)dr["allowManufacture"];
      allowRecycler = (bool)dr["allowRecycler"];
      anchored = (bool)dr["anchored"];
      anchorable = (bool)dr["anchorable"];
      fittableNonSingleton = (bool)dr["fittableNonSingleton"];
      published = (bool)dr["published"];
    }
  }
}
