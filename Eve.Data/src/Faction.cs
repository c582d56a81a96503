/*
 * Represents a faction loaded from chrFactions. Fill copies the scalar columns and unpacks the
 * raceIDs bit mask into a list of race IDs. The headquarters system, corporation, races and
 * contraband list are only built when first read, then cached. Both constructors end in Fill: one
 * starts from an existing row and the other queries by factionID.
 */
using System.Collections.Generic;

namespace Eve.Data
{
    public class Faction : EveObject
    {
        string factionName;
        string description;
        /// <summary>
        /// Filled once by Fill and read afterwards only by Races.
        /// </summary>
        List<int> raceIds = new List<int>();
        int solarSystemId;
        int corporationId;
        double sizeFactor;
        int stationCount;
        int stationSystemCount;
        SolarSystem solarSystem;
        Corporation corporation;
        List<Race> races;
        List<ContrabandType> contraband;

        /// <summary>
        /// The name of the faction
        /// </summary>
        public string Name
        {
            get { return factionName; }
        }

        /// <summary>
        /// The description
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// The races
        /// </summary>
        public List<Race> Races
        {
            get
            {
                // The Race list is built once from raceIds; an empty mask gives an empty list, not
                // null.
                if (races == null)
                {
                    races = new List<Race>();
                    foreach (int id in raceIds)
                        races.Add(new Race(db, id));
                }
                return races;
            }
        }

        /// <summary>
        /// The headquarters solar system
        /// </summary>
        public SolarSystem SolarSystem
        {
            get
            {
                if (solarSystem == null)
                    solarSystem = new SolarSystem(db, solarSystemId);
                return solarSystem;
            }
        }

        /// <summary>
        /// The corporation of the faction
        /// </summary>
        public Corporation Corporation
        {
            get
            {
                if (corporation == null)
                    corporation = new Corporation(db, corporationId);
                return corporation;
            }
        }

        /// <summary>
        /// The size factor of the faction
        /// </summary>
        public double SizeFactor
        {
            get { return sizeFactor; }
        }

        /// <summary>
        /// The number of stations associated with the faction
        /// </summary>
        public int StationCount
        {
            get { return stationCount; }
        }

        /// <summary>
        /// The number of solar systems associated with the faction
        /// </summary>
        public int StationSystemsCount
        {
            get { return stationSystemCount; }
        }

        public List<ContrabandType> Contraband
        {
            get
            {
                // Queried once on first read with this faction's Id; each ContrabandType is given
                // this instance rather than loading the faction again.
                if (contraband == null)
                {
                    contraband = new List<ContrabandType>();

                    string sql = "SELECT * FROM invContrabandTypes WHERE factionID=" + Id;
                    foreach (DbDataRow dr in db.ExecuteQuery(sql))
                        contraband.Add(new ContrabandType(dr, this));
                }
                return contraband;
            }
        }

        /// <summary>
        /// Used when the row comes from a bulk query such as EveData.Factions.
        /// </summary>
        internal Faction(DbDataRow dr)
            : base(dr.Database, EveObjectType.Faction, (int)dr["factionID"])
        { 
            Fill(dr);
        }

        internal Faction(Database db, int id)
            : base(db, EveObjectType.Faction, id)
        {
            Fill(db.ExecuteSingle("SELECT * FROM chrFactions WHERE factionID=" + id));
        }

        void Fill(DbDataRow dr)
        {
            factionName = (string)dr["factionName"];
            description = (string)dr["description"];

            // Each set bit is stored as its value, not its position. The loop tests 1, 2, 4 and so
            // on; after the top bit the shift overflows to 0 and ends the loop, so all 32 bits are
            // checked. E.g. a raceIDs value of 5 gives race IDs 1 and 4.
            int bits = (int)dr["raceIDs"];
            for (int i = 1; i != 0; i <<= 1)
                if ((bits & i) != 0)
                    raceIds.Add(i);

            solarSystemId = (int)dr["solarSystemID"];
            corporationId = (int)dr["corporationID"];
            sizeFactor = (double)dr["sizeFactor"];
            stationCount = (int)dr["stationCount"];
            stationSystemCount = (int)dr["stationSystemCount"];
        }
    }
}
