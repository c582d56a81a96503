using System.Collections.Generic;

namespace Eve.Data {
  /// <summary>
  /// The services that are provided in a station
  /// </summary>
  public class Service : EveProperty {
    private string serviceName;
    private string description;
    private List<Operation> operations;

    /// <summary>
    /// The name of the service
    /// </summary>
    public string Name {
      get { return serviceName; }
    }

    /// <summary>
    /// The description of the service
    /// </summary>
    public string Description {
      get { return description; }
    }

    /// <summary>
    /// The list of operations that a service is made from
    /// </summary>
    public List<Operation> Operations {
      get {
        if(operations == null) {
          operations = new List<Operation>();
          // The join returns full staOperations rows, so each Operation is filled from its row
          // without a further query.
          string query = "SELECT staOperations.*"+
                         " FROM staOperations, staOperationServices"+
                         " WHERE staOperations.operationID=staOperationServices.operationID"+
                         " AND staOperationServices.serviceID=" + Id;
          foreach(DbDataRow dr in db.ExecuteQuery(query)) {
            operations.Add(new Operation(dr));
          }
        }
        // An empty list is cached when the service has no operations. Callers share this list
        // instance.
        return operations;
      }
    }

    /// <summary>
    /// The row must contain the serviceID, serviceName and description columns.
    /// </summary>
    internal Service(DbDataRow dr) : base(dr.Database, EvePropertyType.Service, (int)dr["serviceID"]) {
      Fill(dr);
    }

    internal Service(Database db, int id) : base(db, EvePropertyType.Service, id) {
      Fill(db.ExecuteSingle("SELECT * FROM staServices WHERE serviceID="+id));
    }

    private void Fill(DbDataRow dr) {
      serviceName = (string)dr["serviceName"];
      description = (string)dr["description"];
    }
  }
}
