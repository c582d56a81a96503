/*
 * Serves as the entry point over one Database: the constructor creates it, and the class exposes
 * whole-table lists, typed lookups by ID and raw query pass-throughs. It also updates the data
 * from a remote list. AutomaticUpdate fetches an XML list of updates, and ProcessUpdateList
 * applies, in list order, those newer than the version stored in dataVersion. Each applied update
 * is downloaded, gunzipped if marked so, handed to the database's import and then recorded as a
 * new dataVersion row. AutomaticUpdate reports any exception through db.UpdateException and
 * returns false instead of throwing.
 */
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Xml;

namespace Eve.Data
{
    public class EveData
    {
        /// <summary>
        /// Created by the constructor from the given type and connection string; every lookup and
        /// update goes through it.
        /// </summary>
        Database db;

        public string DatabaseName
        {
            get
            {
                // Returns an empty string when there is no database object instead of failing.
                if (db != null)
                    return db.Name;
                return "";
            }
        }

        public string ConnectionString
        {
            get { return db.ConnectionString; }
            set { db.ConnectionString = value; }
        }

        /// <summary>
        /// Get the current version of the database being used
        /// </summary>
        public Version Version
        {
            get
            {
                // Returns null when the dataVersion table is missing or has no rows, which
                // ProcessUpdateList treats as no version at all, so every valid update gets
                // applied.
                if (!db.TableExists("dataVersion"))
                    return null;
                // Sorting by versionID descending puts the highest version first, e.g. with rows
                // 3, 5 and 4 the first row is version 5.
                string sql = "SELECT * FROM dataVersion ORDER BY versionID DESC";
                DbDataRow row = db.ExecuteSingle(sql);
                if (row != null)
                    return new Version(row);
                return null;
            }
        }

        public EveData(DatabaseType dbType, string dbConnectionString)
        {
            db = Database.Create(dbType, dbConnectionString);
        }

        /// <summary>
        /// Public and writable, so callers can point GetUpdateList at another update list before
        /// calling AutomaticUpdate.
        /// </summary>
        public string UpdateURL = "http://www.updates.example/update/updatelist.xml";

        /// <summary>
        /// Returns true only if the list was fetched and every update that applied succeeded. Any
        /// exception from downloading, parsing or the database goes to db.UpdateException with a
        /// null first argument and turns into false.
        /// </summary>
        public bool AutomaticUpdate()
        {
            try
            {
                List<Update> updates = GetUpdateList();
                if (!ProcessUpdateList(updates))
                    return false;
            }
            catch (System.Exception ex)
            {
                db.UpdateException(null, ex);
                return false;
            }
            return true;
        }

        internal List<Update> GetUpdateList()
        {
            List<Update> updateList = new List<Update>();

            // The list is read with an HTTP GET and parsed as XML. Each child element of the root
            // updates element becomes one Update, and a document without that root gives an empty
            // list.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(UpdateURL);
            request.Method = "GET";
            WebResponse webResponse = request.GetResponse();
            Stream stream = webResponse.GetResponseStream();

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(stream);
                if (doc["updates"] != null)
                    foreach (XmlElement e in doc["updates"].SelectNodes("*"))
                        updateList.Add(new Update(e));
            }
            finally
            {
                // Runs even when XML parsing throws, so the response is closed; the exception
                // still propagates to AutomaticUpdate.
                stream.Close();
                webResponse.Close();
            }
            return updateList;
        }

        internal bool ProcessUpdateList(List<Update> updates)
        {
            foreach (Update update in updates)
            {
                // Read inside the loop because each successful Update inserts a new dataVersion
                // row, so later entries are compared against the version just applied. E.g. with
                // stored version 3 and updates 4, 4, 5, the second 4 is skipped and 5 is applied.
                Version version = Version;
                // Entries with an unknown element name or compression are skipped silently rather
                // than failing the run.
                if (update.Type == UpdateType.Unknown)
                    continue;
                if (update.CompressionType == CompressionType.Unknown)
                    continue;
                if (version != null && version.VersionNumber >= update.Version)
                    continue;
                // The first failed update stops the loop and returns false; later entries are not
                // attempted.
                if (!Update(update))
                    return false;
            }
            return true;
        }

        internal bool Update(Update update)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(update.URL);
            request.Method = "GET";
            WebResponse webResponse = request.GetResponse();
            Stream stream = webResponse.GetResponseStream();
            
            // First read the compressed update into memory
            MemoryStream ms = new MemoryStream();
            // Copying in 4096-byte chunks until Read returns 0 buffers the entire body, which lets
            // the network response be closed before decompression and the database import.
            byte[] buffer = new byte[4096];
            int length = 0;
            try
            {
                while ((length = stream.Read(buffer, 0, buffer.Length)) != 0)
                    ms.Write(buffer, 0, length);
            }
            finally
            {
                // Done downloading the file
                stream.Close();
                webResponse.Close();
            }
            // Rewinds the buffer that writing left at its end; without this the reader would see
            // no data.
            ms.Position = 0;

            // Now process using the method specified
            if (update.CompressionType == CompressionType.GZip)
                stream = new GZipStream(ms, CompressionMode.Decompress);
            else
                stream = ms;

            // Unknown compression never reaches here because ProcessUpdateList skips it, so the
            // stream is either gunzipped or raw. Closing it afterwards also closes the memory
            // buffer underneath.
            bool result = Update(stream);
            stream.Close();
            if (result)
            {
                // Single quotes in the notes are doubled so they stay inside the SQL string
                // literal; null notes become an empty string.
                string notes = update.Notes == null ? "" : update.Notes.Replace("'", "''");
                string sql = "INSERT INTO dataVersion(versionID, versionDate, updated, notes) VALUES(";
                sql += update.Version.ToString();
                // Both dates are written as yyyy-MM-dd HH:mm:ss text: the release date from the
                // update and the local time of installation. The row is added only when the import
                // succeeded.
                sql += ", '" + update.Date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sql += ", '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sql += ", '" + notes + "'";
                sql += ")";
                db.ExecuteNonQuery(sql);
            }

            return result;
        }

        /// <summary>
        /// Hands the stream to the database's own import; returns false when there is no database.
        /// </summary>
        internal bool Update(Stream stream)
        {
            if (db != null)
                return db.Update(stream);
            return false;
        }

        /// <summary>
        /// Subscriptions go straight to the database's event, so handlers see the same exceptions
        /// AutomaticUpdate reports.
        /// </summary>
        public event UpdateExceptionHandler OnUpdateException
        {
            add { db.OnUpdateException += value; }
            remove { db.OnUpdateException -= value; }
        }

        /// <summary>
        /// Derives the kind of an ID from its size: id / 100000, and then results of 100 or more
        /// are rounded down to a multiple of 100. E.g. 500021 gives 5, 60012345 gives 600 and stays
        /// 600, and 61000000 gives 610, which becomes 600. Results that match no named member still
        /// cast without error.
        /// </summary>
        public static EveObjectType GetObjectType(int id)
        {
            int type = id / 100000;
            if (type >= 100)
                type = (type / 100) * 100;

            return (EveObjectType)type;
        }

        /// <summary>
        /// Builds the object for the ID's derived kind. Any exception from a constructor is
        /// swallowed, so both a failed lookup and an unlisted kind return null.
        /// </summary>
        internal static EveObject GetObject(Database db, int id)
        {
            try
            {
                switch (GetObjectType(id))
                {
                    case EveObjectType.Faction: return new Faction(db, id);
                    case EveObjectType.Corporation: return new Corporation(db, id);
                    case EveObjectType.Agent: return new Agent(db, id);
                    case EveObjectType.Region: return new Region(db, id);
                    case EveObjectType.Constellation: return new Constellation(db, id);
                    case EveObjectType.SolarSystem: return new SolarSystem(db, id);
                    case EveObjectType.Celestial: return new Celestial(db, id);
                    case EveObjectType.Station: return new Station(db, id);
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Same pattern as GetObject, except that the caller names the kind instead of it being
        /// derived from the ID; exceptions and unlisted kinds again give null.
        /// </summary>
        internal static EveProperty GetProperty(Database db, int id, EvePropertyType type)
        {
            try
            {
                switch (type)
                {
                    case EvePropertyType.Type: return new Type(db, id);
                    case EvePropertyType.AgentType: return new AgentType(db, id);
                    case EvePropertyType.Division: return new Division(db, id);
                    case EvePropertyType.Operation: return new Operation(db, id);
                    case EvePropertyType.StationType: return new StationType(db, id);
                    case EvePropertyType.Graphic: return new Graphic(db, id);
                    case EvePropertyType.CorporateActivity: return new CorporateActivity(db, id);
                    case EvePropertyType.Group: return new Group(db, id);
                    case EvePropertyType.Race: return new Race(db, id);
                    case EvePropertyType.Category: return new Category(db, id);
                    case EvePropertyType.MarketGroup: return new MarketGroup(db, id);
                    case EvePropertyType.Ancestry: return new Ancestry(db, id);
                    case EvePropertyType.Bloodline: return new Bloodline(db, id);
                    case EvePropertyType.AssemblyLine: return new AssemblyLine(db, id);
                    case EvePropertyType.AssemblyLineType: return new AssemblyLineType(db, id);
                    case EvePropertyType.CharacterAttribute: return new CharacterAttribute(db, id);
                    case EvePropertyType.Attribute: return new Attribute(db, id);
                    case EvePropertyType.BlueprintType: return new BlueprintType(db, id);
                    case EvePropertyType.Career: return new Career(db, id);
                    case EvePropertyType.CareerSpeciality: return new CareerSpeciality(db, id);
                    case EvePropertyType.ControlTowerResourcePurpose: return new ControlTowerResourcePurpose(db, id);
                    case EvePropertyType.Effect: return new Effect(db, id);
                    case EvePropertyType.Flag: return new Flag(db, id);
                    case EvePropertyType.InstallationType: return new InstallationType(db, id);
                    case EvePropertyType.Landmark: return new Landmark(db, id);
                    case EvePropertyType.MetaGroup: return new MetaGroup(db, id);
                    case EvePropertyType.RAMActivity: return new RAMActivity(db, id);
                    case EvePropertyType.RAMCompletedStatus: return new RAMCompletedStatus(db, id);
                    case EvePropertyType.School: return new School(db, id);
                    case EvePropertyType.Service: return new Service(db, id);
                    case EvePropertyType.Unit: return new Unit(db, id);
                    case EvePropertyType.Universe: return new Universe(db, id);
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Each read runs a fresh full-table query and builds a new list, so callers should keep
        /// the result rather than read the property repeatedly; the list properties below work the
        /// same way.
        /// </summary>
        public List<Faction> Factions
        {
            get
            {
                List<Faction> list = new List<Faction>();

                string sql = "SELECT * FROM chrFactions";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new Faction(dr));
                return list;
            }
        }

        public List<Corporation> Corporations
        {
            get
            {
                List<Corporation> list = new List<Corporation>();

                string sql = "SELECT * FROM crpNPCCorporations";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new Corporation(dr));
                return list;
            }
        }

        public List<Agent> Agents
        {
            get
            {
                List<Agent> list = new List<Agent>();

                string sql = "SELECT * FROM agtAgents";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new Agent(dr));
                return list;
            }
        }

        public List<Region> Regions
        {
            get
            {
                List<Region> list = new List<Region>();

                string sql = "SELECT * FROM mapRegions";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new Region(dr));
                return list;
            }
        }

        public List<Constellation> Constellations
        {
            get
            {
                List<Constellation> list = new List<Constellation>();

                string sql = "SELECT * FROM mapConstellations";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new Constellation(dr));
                return list;
            }
        }

        public List<SolarSystem> SolarSystems
        {
            get
            {
                List<SolarSystem> list = new List<SolarSystem>();

                string sql = "SELECT * FROM mapSolarSystems";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new SolarSystem(dr));
                return list;
            }
        }

        public List<Celestial> Celestials
        {
            get
            {
                List<Celestial> list = new List<Celestial>();

                string sql = "SELECT * FROM mapCelestialStatistics";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new Celestial(dr));
                return list;
            }
        }

        public List<Station> Stations
        {
            get
            {
                List<Station> list = new List<Station>();

                string sql = "SELECT * FROM staStations";
                foreach (DbDataRow dr in db.ExecuteQuery(sql))
                    list.Add(new Station(dr));
                return list;
            }
        }

        public EveObject GetObject(int id)
        {
            return GetObject(db, id);
        }

        public EveProperty GetProperty(int id, EvePropertyType type)
        {
            return GetProperty(db, id, type);
        }

        /// <summary>
        /// GetProperty with EvePropertyType.Type returns only a Type or null, so this cast gives a
        /// Type or null.
        /// </summary>
        public Type GetType(int id)
        {
            return (Type)this.GetProperty(id, EvePropertyType.Type);
        }

        /// <summary>
        /// Rejects IDs outside the faction range before any query by returning null; the typed
        /// getters below use the same check.
        /// </summary>
        public Faction GetFaction(int id)
        {
            if (GetObjectType(id) != EveObjectType.Faction)
                return null;
            return (Faction)this.GetObject(id);
        }

        public Corporation GetCorporation(int id)
        {
            if (GetObjectType(id) != EveObjectType.Corporation)
                return null;
            return (Corporation)this.GetObject(id);
        }

        public Agent GetAgent(int id)
        {
            if (GetObjectType(id) != EveObjectType.Agent)
                return null;
            return (Agent)this.GetObject(id);
        }

        public Region GetRegion(int id)
        {
            if (GetObjectType(id) != EveObjectType.Region)
                return null;
            return (Region)this.GetObject(id);
        }

        public Constellation GetConstellation(int id)
        {
            if (GetObjectType(id) != EveObjectType.Constellation)
                return null;
            return (Constellation)this.GetObject(id);
        }

        public SolarSystem GetSolarSystem(int id)
        {
            if (GetObjectType(id) != EveObjectType.SolarSystem)
                return null;
            return (SolarSystem)this.GetObject(id);
        }

        public Celestial GetCelestialt(int id)
        {
            if (GetObjectType(id) != EveObjectType.Celestial)
                return null;
            return (Celestial)this.GetObject(id);
        }

        public Station GetStation(int id)
        {
            if (GetObjectType(id) != EveObjectType.Station)
                return null;
            return (Station)this.GetObject(id);
        }

        /// <summary>
        /// Raw pass-throughs to the database; without one they return null, 0 or null instead of
        /// throwing.
        /// </summary>
        public DbDataRowCollection ExecuteQuery(string query)
        {
            if (db != null)
                return db.ExecuteQuery(query);
            return null;
        }

        public int ExecuteNonQuery(string query)
        {
            if (db != null)
                return db.ExecuteNonQuery(query);
            return 0;
        }

        public DbObject ExecuteScalar(string query)
        {
            if (db != null)
                return db.ExecuteScalar(query);
            return null;
        }
    }
}
