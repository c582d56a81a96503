/*
 * Represents one row linking a station to an assembly line type: it keeps the row's quantity and
 * the ids of related records, and turns each id into an object only when its getter is first read.
 * Each constructor hands the two linked objects to the base association and then copies the
 * remaining columns through Fill. CostLogs runs its own query on first use and keeps the result.
 */
using System.Collections.Generic;

namespace Eve.Data {
    public class AssemblyLineStation : EveAssociation<Station, AssemblyLineType> {
        private int quantity;
        private int stationTypeId;
        private int ownerId;
        private int solarSystemId;
        private int regionId;

        private StationType stationType;
        private EveObject owner;
        private SolarSystem solarSystem;
        private Region region;
        /// <summary>
        /// Stays null until CostLogs is first read. After that the same list instance is returned
        /// on every call, even when the query found no rows.
        /// </summary>
        private List<AssemblyLineStationCostLog> costLogs;

        public Station Station {
            get { return From; }
        }

        public AssemblyLineType AssemblyLineType {
            get { return To; }
        }

        public int Quantity {
            get { return quantity; }
        }

        /// <summary>
        /// Built from the stored id on first read and cached, so later reads reuse the same object;
        /// Owner, SolarSystem and Region follow the same pattern.
        /// </summary>
        public StationType StationType {
            get {
                if (stationType == null) {
                    stationType = new StationType(db, stationTypeId);
                }
                return stationType;
            }
        }

        public EveObject Owner {
            get {
                if (owner == null) {
                    owner = EveData.GetObject(db, ownerId);
                }
                return owner;
            }
        }

        public SolarSystem SolarSystem {
            get {
                if (solarSystem == null) {
                    solarSystem = new SolarSystem(db, solarSystemId);
                }
                return solarSystem;
            }
        }

        public Region Region {
            get {
                if (region == null) {
                    region = new Region(db, regionId);
                }
                return region;
            }
        }

        public List<AssemblyLineStationCostLog> CostLogs {
            get {
                if (costLogs == null) {
                    costLogs = new List<AssemblyLineStationCostLog>();
                    // The ids come from the two linked objects, so for station 12 and type 5 the
                    // filter becomes stationID=12 AND assemblyLineTypeID=5.
                    string query = "SELECT * FROM ramAssemblyLineStationCostLogs WHERE stationID=" + Station.Id + " AND assemblyLineTypeID=" + AssemblyLineType.Id;
                    foreach (DbDataRow dr in db.ExecuteQuery(query)) {
                        // Each log row builds its own Station and AssemblyLineType from its
                        // columns rather than reusing this object's ends.
                        costLogs.Add(new AssemblyLineStationCostLog(dr));
                    }
                }
                return costLogs;
            }
        }

        internal AssemblyLineStation(DbDataRow dr) : base(dr.Database, new Station(dr.Database, (int)dr["stationID"]), new AssemblyLineType(dr.Database, (int)dr["assemblyLineTypeID"])) {
            Fill(dr);
        }

        /// <summary>
        /// Used when the caller already holds the station, which is reused instead of being rebuilt
        /// from stationID; the type is still created from the row.
        /// </summary>
        internal AssemblyLineStation(DbDataRow dr, Station station)
            : base(dr.Database, station, new AssemblyLineType(dr.Database, (int)dr["assemblyLineTypeID"])) {
            Fill(dr);
        }

        internal AssemblyLineStation(DbDataRow dr, AssemblyLineType type)
            : base(dr.Database, new Station(dr.Database, (int)dr["stationID"]), type) {
            Fill(dr);
        }

        private void Fill(DbDataRow dr) {
            quantity = (int)dr["quantity"];
            stationTypeId = (int)dr["stationTypeID"];
            ownerId = (int)dr["ownerID"];
            solarSystemId = (int)dr["solarSystemID"];
            regionId = (int)dr["regionID"];
        }
    }
}
