/*
 * Wraps one cost log row for a station and assembly line type, keyed additionally by its log time,
 * and reads the usage and hourly cost from the same row.
 */
using System;

namespace Eve.Data {
    public class AssemblyLineStationCostLog : EveAssociation<Station, AssemblyLineType, DateTime> {
        private double usage;
        private double costPerHour;

        public Station Station {
            get { return From; }
        }

        public AssemblyLineType AssemblyLineType {
            get { return To; }
        }

        public DateTime DateTime {
            get { return base.Index; }
        }

        /// <summary>
        /// The value cast from logDateTime becomes the base's third key, and the DateTime getter
        /// returns it as Index.
        /// </summary>
        internal AssemblyLineStationCostLog(DbDataRow dr)
            : base(dr.Database, new Station(dr.Database, (int)dr["stationID"]), new AssemblyLineType(dr.Database, (int)dr["assemblyLineTypeID"]), (DateTime)dr["logDateTime"]) {
            Fill(dr);
        }

        private void Fill(DbDataRow dr) {
            usage = (double)dr["usage"];
            costPerHour = (double)dr["costPerHour"];
        }
    }
}
