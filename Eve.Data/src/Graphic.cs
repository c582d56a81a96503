using System;

namespace Eve.Data {
  /// <summary>
  /// Property Object of Graphics
  /// </summary>
  public class Graphic : EveProperty {
    private string url3D;
    private string urlWeb;
    private string description;
    private bool published;
    private bool obsolete;
    private string icon;
    private string urlSound;

    private int explosionId;
    /// <summary>
    /// Explosion is itself a Graphic, so it is loaded lazily; loading it in Fill would follow the
    /// whole explosion chain.
    /// </summary>
    private Graphic explosion;

    /// <summary>
    /// URL of the 3Dsmax file
    /// </summary>
    public string URL3d {
      get { return url3D; }
    }

    /// <summary>
    /// URL of the thumbnail used in the EVE client
    /// </summary>
    public string URLWeb {
      get { return urlWeb; }
    }

    /// <summary>
    /// Description of the graphic
    /// </summary>
    public string Description {
      get { return description; }
    }

    /// <summary>
    /// Is this graphic published?
    /// </summary>
    public bool Published {
      get { return published; }
    }

    /// <summary>
    /// Is this graphic obsolete?
    /// </summary>
    public bool Obsolete {
      get { return obsolete; }
    }

    /// <summary>
    /// GraphicFile that represents the icon
    /// </summary>
    public string Icon {
      get { return icon; }
    }

    /// <summary>
    /// URL of the sound of this graphic
    /// </summary>
    public string URLSound {
      get { return urlSound; }
    }

    /// <summary>
    /// Graphic of the explosion
    /// </summary>
    public Graphic Explosion {
      get {
        // Loaded once per instance. The loaded Graphic does not load its own explosion until
        // asked.
        if(explosion == null) explosion = new Graphic(db, explosionId);
        return explosion;
      }
    }

    /// <summary>
    /// The row must hold graphicID and every eveGraphics column read by Fill.
    /// </summary>
    internal Graphic(DbDataRow dr) : base(dr.Database, EvePropertyType.Graphic, (int)dr["graphicID"]) {
      Fill(dr);
    }

    internal Graphic(Database db, int id) : base(db, EvePropertyType.Graphic, id) {
      Fill(db.ExecuteSingle("SELECT * FROM eveGraphics WHERE graphicID="+id));
    }

    private void Fill(DbDataRow dr) {
      url3D = (string)dr["url3D"];
      urlWeb = (string)dr["urlWeb"];
      description = (string)dr["description"];
      published = (bool)dr["published"];
      obsolete = (bool)dr["obsolete"];
      icon = (string)dr["icon"];
      urlSound = (string)dr["urlSound"];
      // Only the id is stored here; see Explosion.
      explosionId = (int)dr["explosionID"];
    }
  }
}
