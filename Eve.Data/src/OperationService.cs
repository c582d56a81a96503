/*
 * Pairs an Operation with a Service taken from one row's operationID and serviceID, building both
 * ends when the association is constructed.
 */
namespace Eve.Data {
  public class OperationService : EveAssociation<Operation, Service> {
    public Operation Operation {
      get { return From; }
    }
    public Service Service {
      get { return To; }
    }

    internal OperationService(DbDataRow dr) : base(dr.Database, new Operation(dr.Database, (int)dr["operationID"]), new Service(dr.Database, (int)dr["serviceID"]))
    {
      Fill(dr);
    }

    private void Fill(DbDataRow dr) {
    }
  }
}
