/*
 * Links a faction to an item type that the faction treats as contraband, carrying four numeric
 * values from the same row; the getters return these unchanged. The second constructor reuses a
 * faction already in hand instead of building one from factionID.
 */
using System;

namespace Eve.Data {
    public class ContrabandType : EveAssociation<Faction, Type> {
        private double standingLoss;
        private double confiscateMinSec;
        private double fineByValue;
        private double attackMinSec;

        public Faction Faction {
            get { return From; }
        }

        public Type Type {
            get { return To; }
        }

        public double StandingLoss {
            get { return standingLoss; }
        }

        public double ConfiscateMinimumSeconds {
            get { return confiscateMinSec; }
        }

        public double FineByValue {
            get { return fineByValue; }
        }

        public double AttackMinimumSeconds {
            get { return attackMinSec; }
        }

        internal ContrabandType(DbDataRow dr)
            : base(dr.Database, new Faction(dr.Database, (int)dr["factionID"]), new Type(dr.Database, (int)dr["typeID"])) {
            Fill(dr);
        }

        internal ContrabandType(DbDataRow dr, Faction faction)
            : base(dr.Database, faction, new Type(dr.Database, (int)dr["typeID"])) {
            Fill(dr);
        }

        /// <summary>
        /// All four columns are cast to double, so the row must supply them as that type or
        /// construction throws.
        /// </summary>
        private void Fill(DbDataRow dr) {
            standingLoss = (double)dr["standingLoss"];
            confiscateMinSec = (double)dr["confiscateMinSec"];
            fineByValue = (double)dr["fineByValue"];
            attackMinSec = (double)dr["attackMinSec"];
        }
    }
}
