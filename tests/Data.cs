using System;
using System.IO;
using Eve.Data;
using Xunit;

namespace Eve.Tests
{
    /// <summary>
    /// A SQLite database filled by EveData.AutomaticUpdate from the stand-in, shared by the tests
    /// of the "data" collection.
    /// </summary>
    public class Data : IDisposable
    {
        public readonly Server Server = new Server();
        public readonly EveData Eve;
        public readonly string File;

        public Data()
        {
            File = Path.Combine(Server.Folder, "eve.db");
            Eve = new EveData(DatabaseType.SQLite, "Data Source=" + File);
            Eve.UpdateURL = Server.PublishUpdates("updates", "tests/data/eve-data.sql");
            Eve.AutomaticUpdate();
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("data")]
    public class DataCollection : ICollectionFixture<Data>
    {
    }
}
