using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Eve.Tests
{
    /// <summary>
    /// The stand-in server on a free loopback port, serving a temporary folder.
    /// </summary>
    public class Server : IDisposable
    {
        readonly string Root = FindRoot();
        public readonly string Folder = Directory.CreateTempSubdirectory("eve-tests-").FullName;
        public readonly int Port;
        readonly HttpListener listener;

        public Server()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = Eve.StandIn.StandIn.Start(Folder, Port);
        }

        public string Address
        {
            get { return "127.0.0.1:" + Port; }
        }

        /// <summary>
        /// Writes a file under the served folder and returns its full path.
        /// </summary>
        public string Put(string path, byte[] bytes)
        {
            string file = Path.Combine(Folder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, bytes);
            return file;
        }

        public string Put(string path, string text)
        {
            return Put(path, Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Serves a file of the repository, given from its root, under the given path.
        /// </summary>
        public string Copy(string path, string file)
        {
            return Put(path, File.ReadAllBytes(Path.Combine(Root, file)));
        }

        /// <summary>
        /// Serves the update list of the schema, the tests' data gzipped and the order table,
        /// with the given data file in place of the tests' own, and returns the list's URL.
        /// </summary>
        public string PublishUpdates(string name, string data)
        {
            string url = "http://" + Address + "/" + name + "/";
            MemoryStream gz = new MemoryStream();
            using (GZipStream zip = new GZipStream(gz, CompressionMode.Compress))
                zip.Write(File.ReadAllBytes(Path.Combine(Root, data)));
            Put(name + "/data.sql.gz", gz.ToArray());
            Copy(name + "/schema.sql", "Eve.Data/sql/schema.sql");
            Copy(name + "/orders.sql", "Eve.Utility/sql/orders.sql");
            Put(name + "/updatelist.xml", "<updates>"
                + "<schemaUpdate url=\"" + url + "schema.sql\" version=\"1\" date=\"2008-03-01 00:00:00\" compression=\"none\">Schema</schemaUpdate>"
                + "<dataUpdate url=\"" + url + "data.sql.gz\" version=\"2\" date=\"2008-03-02 00:00:00\" compression=\"gzip\">Test data</dataUpdate>"
                + "<schemaUpdate url=\"" + url + "orders.sql\" version=\"3\" date=\"2008-03-03 00:00:00\" compression=\"none\">Market orders</schemaUpdate>"
                + "</updates>");
            return url + "updatelist.xml";
        }

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Eve.slnx")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public void Dispose()
        {
            listener.Stop();
            Directory.Delete(Folder, true);
        }
    }
}
