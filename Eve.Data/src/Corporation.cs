/*
 * Holds one NPC corporation row from crpNPCCorporations. Fill copies the scalar columns and builds
 * the investor list straight away. The activities, solar system, friend, enemy and faction are
 * created from stored ids on first access and cached. Divisions, research fields and trade items
 * each query their own table on first read, pass this corporation into every child, and keep the
 * list for later calls.
 */
using System.Collections.Generic;

namespace Eve.Data {
    public class Corporation : EveObject {
        private int mainActivityId;
        private int secondaryActivityId;
        private char size;
        private char extent;
        private int solarSystemId;
        private int friendId;
        private int enemyId;
        private long publicShares;
        private int initialPrice;
        private double minSecurity;
        private bool scattered;
        private int fringe;
        private int corridor;
        private int hub;
        private int border;
        private int factionId;
        private double sizeFactor;
        private int stationCount;
        private int stationSystemCount;

        private CorporateActivity mainActivity;
        private CorporateActivity secondaryActivity;
        private SolarSystem solarSystem;
        /// <summary>
        /// Friend and enemy are fetched through EveData.GetObject and typed as EveObject, so
        /// callers receive the base type.
        /// </summary>
        private EveObject friend;
        private EveObject enemy;
        private Faction faction;

        private List<CorporationDivision> divisions;
        private List<CorporationResearchField> researchFields;
        private List<CorporationTrade> tradeItems;

        public CorporateActivity MainActivity {
            get {
                if (mainActivity == null) {
                    mainActivity = new CorporateActivity(db, mainActivityId);
                }
                return mainActivity;
            }
        }

        public CorporateActivity SecondaryActivity {
            get {
                if (secondaryActivity == null) {
                    secondaryActivity = new CorporateActivity(db, secondaryActivityId);
                }
                return secondaryActivity;
            }
        }

        /// <summary>
        /// Returned as the raw char read from the size column; nothing maps it to another value
        /// here.
        /// </summary>
        public char Size {
            get { return size; }
        }

        public char Extent {
            get { return extent; }
        }

        public SolarSystem SolarSystem {
            get {
                if (solarSystem == null) {
                    solarSystem = new SolarSystem(db, solarSystemId);
                }
                return solarSystem;
            }
        }

        /// <summary>
        /// Created at declaration so that Fill, which runs in the constructor body, can append to
        /// it; it is filled eagerly rather than lazily. The getter returns this same list object,
        /// so changes a caller makes to it persist in the corporation.
        /// </summary>
        private List<InvestorShares> investors = new List<InvestorShares>();
        public List<InvestorShares> Investors {
            get { return investors; }
        }

        public EveObject Friend {
            get {
                if (friend == null) {
                    friend = EveData.GetObject(db, friendId);
                }
                return friend;
            }
        }

        public EveObject Enemy {
            get {
                if (enemy == null) {
                    enemy = EveData.GetObject(db, enemyId);
                }
                return enemy;
            }
        }

        public long PublicShares {
            get { return publicShares; }
        }

        public int InitialPrice {
            get { return initialPrice; }
        }

        public double MinimumSecurity {
            get { return minSecurity; }
        }

        public bool Scattered {
            get { return scattered; }
        }

        public int Fringe {
            get { return fringe; }
        }

        public int Corridor {
            get { return corridor; }
        }

        public int Hub {
            get { return hub; }
        }

        public int Border {
            get { return border; }
        }

        public Faction Faction {
            get {
                if (faction == null) {
                    faction = new Faction(db, factionId);
                }
                return faction;
            }
        }

        public double SizeFactor {
            get { return sizeFactor; }
        }

        public int StationCount {
            get { return stationCount; }
        }

        public int StationSystemCount {
            get { return stationSystemCount; }
        }

        public List<CorporationDivision> Divisions {
            get {
                if (divisions == null) {
                    divisions = new List<CorporationDivision>();
                    // Passes this so every division refers back to this instance instead of
                    // building a fresh Corporation from corporationID. When the query finds no
                    // rows, the list is empty and is still cached.
                    foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM crpNPCCorporationDivisions WHERE corporationID=" + this.Id)) {
                        divisions.Add(new CorporationDivision(dr, this));
                    }
                }
                return divisions;
            }
        }

        public List<CorporationResearchField> ResearchFields {
            get {
                if (researchFields == null) {
                    researchFields = new List<CorporationResearchField>();
                    foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM crpNPCCorporationResearchFields WHERE corporationID=" + this.Id)) {
                        researchFields.Add(new CorporationResearchField(dr, this));
                    }
                }
                return researchFields;
            }
        }

        public List<CorporationTrade> TradeItems {
            get {
                if (tradeItems == null) {
                    tradeItems = new List<CorporationTrade>();
                    foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM crpNPCCorporationTrades WHERE corporationID=" + this.Id)) {
                        tradeItems.Add(new CorporationTrade(dr, this));
                    }
                }
                return tradeItems;
            }
        }

        /// <summary>
        /// Derives from no data base class, so it stores its own Database reference for resolving
        /// the investor on demand.
        /// </summary>
        public class InvestorShares {
            private Database db;
            private int investorId;
            private int shares;

            private EveObject investor;

            /// <summary>
            /// Resolved once from the stored id through EveData.GetObject and then cached.
            /// </summary>
            public EveObject Investor {
                get {
                    if (investor == null) {
                        investor = EveData.GetObject(db, investorId);
                    }
                    return investor;
                }
            }

            public int Shares {
                get { return shares; }
            }

            /// <summary>
            /// Fill creates these only after filtering out slots whose id is zero.
            /// </summary>
            internal InvestorShares(Database db, int id, int shares) {
                this.db = db;
                this.investorId = id;
                this.shares = shares;
            }
        }

        internal Corporation(DbDataRow dr) : base(dr.Database, EveObjectType.Corporation, (int)dr["corporationID"]) {
            Fill(dr);
        }

        internal Corporation(Database db, int id)
            : base(db, EveObjectType.Corporation, id) {
            // Loads the single crpNPCCorporations row for the id; the row constructor skips this
            // lookup.
            Fill(db.ExecuteSingle("SELECT * FROM crpNPCCorporations WHERE corporationID=" + id));
        }

        private void Fill(DbDataRow dr) {
            mainActivityId = (int)dr["mainActivityID"];
            secondaryActivityId = (int)dr["secondaryActivityID"];
            size = (char)dr["size"];
            extent = (char)dr["extent"];
            solarSystemId = (int)dr["solarSystemID"];
            // Reads four numbered investor slots, investorID1 to investorID4 with matching
            // investorShares columns, and keeps only those with a nonzero id, in slot order. For
            // ids 5, 0, 7, 0 the list gets two entries, for 5 and 7. Shares are read for every
            // slot, so each shares column must cast to int even when its slot is skipped.
            for (int i = 1; i <= 4; i++) {
                int investorId = (int)dr["investorID" + i];
                int shares = (int)dr["investorShares" + i];
                if (investorId != 0) {
                    // Passes the corporation's db so each investor can be resolved later without
                    // going back through the corporation.
                    investors.Add(new InvestorShares(db, investorId, shares));
                }
            }
            friendId = (int)dr["friendID"];
            enemyId = (int)dr["enemyID"];
            // publicShares is the one column cast to long; the other counts are int.
            publicShares = (long)dr["publicShares"];
            initialPrice = (int)dr["initialPrice"];
            minSecurity = (double)dr["minSecurity"];
            scattered = (bool)dr["scattered"];
            fringe = (int)dr["fringe"];
            corridor = (int)dr["corridor"];
            hub = (int)dr["hub"];
            border = (int)dr["border"];
            factionId = (int)dr["factionID"];
            sizeFactor = (double)dr["sizeFactor"];
            stationCount = (int)dr["stationCount"];
            stationSystemCount = (int)dr["stationSystemCount"];
        }
    }
}
