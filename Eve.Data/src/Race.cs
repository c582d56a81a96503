using System;
using System.Collections.Generic;

namespace Eve.Data {
  /// <summary>
  /// Races in EVE Online.  Currently there are only four player races: Amarr, Minmatar, Caldari, and Gallente
  /// </summary>
  public class Race : EveProperty {
    private string raceName;
    private string description;
    private int baseSkillTypeId;
    private int graphicId;
    private string shortDescription;

    private Type baseSkill;
    private List<RaceSkill> skills;
    private Graphic graphic;

    /// <summary>
    /// The name of the race
    /// </summary>
    public string Name {
      get { return raceName; }
    }

    /// <summary>
    /// The description of the race
    /// </summary>
    public string Description {
      get { return description; }
    }

    /// <summary>
    /// The Base Skill of the Race
    /// </summary>
    public Type BaseSkill {
      get {
        // The id comes from the skillTypeID1 column. The Type is built on first access and then
        // reused.
        if(baseSkill == null) baseSkill = new Type(db, baseSkillTypeId);
        return baseSkill;
      }
    }

    /// <summary>
    /// The Graphic that represents the race
    /// </summary>
    public Graphic Graphic {
      get {
        if(graphic == null) graphic = new Graphic(db, graphicId);
        return graphic;
      }
    }

    /// <summary>
    /// A short description of the Race
    /// </summary>
    public string ShortDescription {
      get { return shortDescription; }
    }

    /// <summary>
    /// The skills available to the race
    /// </summary>
    public List<RaceSkill> Skills {
      get {
        // Skills are loaded once per Race instance. Each RaceSkill is given this Race rather than
        // a freshly loaded one.
        if(skills == null) {
          skills = new List<RaceSkill>();
          string query = "SELECT * FROM chrRaceSkills WHERE raceID=" + Id;
          foreach(DbDataRow dr in db.ExecuteQuery(query)) {
            skills.Add(new RaceSkill(dr, this));
          }
        }
        // Returns the cached list itself, which is empty when no chrRaceSkills rows match.
        return skills;
      }
    }

    /// <summary>
    /// The id comes from the row's raceID column, and Fill then reads the remaining chrRaces
    /// columns.
    /// </summary>
    internal Race(DbDataRow dr) : base(dr.Database, EvePropertyType.Race, (int)dr["raceID"]) {
      Fill(dr);
    }

    internal Race(Database db, int id) : base(db, EvePropertyType.Race, id) {
      Fill(db.ExecuteSingle("SELECT * FROM chrRaces WHERE raceID="+id));
    }

    private void Fill(DbDataRow dr) {
      raceName = (string)dr["raceName"];
      description = (string)dr["description"];
      baseSkillTypeId = (int)dr["skillTypeID1"];
      graphicId = (int)dr["graphicID"];
      shortDescription = (string)dr["shortDescription"];
    }
  }
}
