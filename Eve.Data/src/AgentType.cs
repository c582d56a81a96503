using System;

namespace Eve.Data {
  /// <summary>
  /// The type of an Agent
  /// </summary>
  public class AgentType : EveProperty {
    private string agentType;

    /// <summary>
    /// Gets the name of the type of of agent
    /// </summary>
    public string Type {
      get { return agentType; }
    }

    internal AgentType(DbDataRow dr) : base(dr.Database, EvePropertyType.AgentType, (int)dr["agentTypeID"]) {
      Fill(dr);
    }

    /// <summary>
    /// Loads the single agtAgentTypes row with this id and keeps only its agentType column.
    /// </summary>
    internal AgentType(Database db, int id) : base(db, EvePropertyType.AgentType, id) {
      Fill(db.ExecuteSingle("SELECT * FROM agtAgentTypes WHERE agentTypeID=" + id));
    }

    private void Fill(DbDataRow dr) {
      agentType = (string)dr["agentType"];
    }
  }
}
