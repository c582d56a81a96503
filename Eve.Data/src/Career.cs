using System.Collections.Generic;

namespace Eve.Data {
  /// <summary>
  /// A Career is a collection of Skills for a race
  /// </summary>
  public class Career : EveProperty {
    private int raceId;
    private string careerName;
    private string description;
    private string shortDescription;
    private int graphicId;
    private int schoolId;

    private Race race;
    private School school;
    private Graphic graphic;
    private List<CareerSkill> skills;

    /// <summary>
    /// Gets the race of this career
    /// </summary>
    public Race Race {
      get {
        // Race, School and Graphic are each built on first read from the ids Fill stored, then
        // reused.
        if(race == null) race = new Race(db, raceId);
        return race;
      }
    }

    /// <summary>
    /// Gets the name of the career
    /// </summary>
    public string Name {
      get { return careerName; }
    }

    /// <summary>
    /// Gets the description of the career
    /// </summary>
    public string Description {
      get { return description; }
    }

    /// <summary>
    /// Gets a short description of the career
    /// </summary>
    public string ShortDescription {
      get { return shortDescription; }
    }

    /// <summary>
    /// Gets a webnail that represents the career
    /// </summary>
    public Graphic Graphic {
      get {
        if(graphic == null) graphic = new Graphic(db, graphicId);
        return graphic;
      }
    }

    /// <summary>
    /// Gets the school this career belongs to
    /// </summary>
    public School School {
      get {
        if(school == null) school = new School(db, schoolId);
        return school;
      }
    }

    /// <summary>
    /// Gets the skills associated with this career
    /// </summary>
    public List<CareerSkill> Skills {
      get {
        if(skills == null) {
          // Loaded only once. Each CareerSkill receives this Career rather than a newly loaded
          // copy.
          skills = new List<CareerSkill>();
          string query = "SELECT * FROM chrCareerSkills WHERE careerID="+Id;
          foreach(DbDataRow dr in db.ExecuteQuery(query)) {
            skills.Add(new CareerSkill(dr, this));
          }
        }
        // The cached list is shared with callers, and it is empty when no chrCareerSkills rows
        // match.
        return skills;
      }
    }

    /// <summary>
    /// The row must include careerID and the chrCareers columns read by Fill.
    /// </summary>
    internal Career(DbDataRow dr) : base(dr.Database, EvePropertyType.Career, (int)dr["careerID"]) {
      Fill(dr);
    }

    internal Career(Database db, int id) : base(db, EvePropertyType.Career, id) {
      Fill(db.ExecuteSingle("SELECT * FROM chrCareers WHERE careerID="+id));
    }

    /// <summary>
    /// Stores only ids for linked records, so building a Career runs no further queries.
    /// </summary>
    private void Fill(DbDataRow dr) {
      raceId = (int)dr["raceID"];
      careerName = (string)dr["careerName"];
      description = (string)dr["description"];
      shortDescription = (string)dr["shortDescription"];
      graphicId = (int)dr["graphicID"];
      schoolId = (int)dr["schoolID"];
    }
  }
}
