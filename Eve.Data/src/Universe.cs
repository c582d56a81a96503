/*
 * Holds one row of mapUniverse: a name, a location, minimum and maximum corners and a radius. The
 * three points are stored as separate doubles and turned into Vector objects on first request.
 */
namespace Eve.Data
{
    public class Universe : EveProperty
    {
        string universeName;
        double x;
        double y;
        double z;
        double xMax;
        double yMax;
        double zMax;
        double xMin;
        double yMin;
        double zMin;
        double radius;

        public string Name
        {
            get { return universeName; }
        }

        /// <summary>
        /// Created once and cached. Vector's components are settable, so a caller that changes the
        /// returned vector also changes what later reads of Location return.
        /// </summary>
        Vector location;
        public Vector Location
        {
            get
            {
                if (location == null)
                    location = new Vector(x, y, z);
                return location;
            }
        }

        /// <summary>
        /// Built from xMin, yMin and zMin on first read and shared in the same way as Location.
        /// </summary>
        Vector minimum;
        public Vector Minimum
        {
            get
            {
                if (minimum == null)
                    minimum = new Vector(xMin, yMin, zMin);
                return minimum;
            }
        }

        Vector maximum;
        public Vector Maximum
        {
            get
            {
                if (maximum == null)
                    maximum = new Vector(xMax, yMax, zMax);
                return maximum;
            }
        }

        public double Radius
        {
            get { return radius; }
        }

        internal Universe(DbDataRow dr)
            : base(dr.Database, EvePropertyType.Universe, (int)dr["universeID"])
        {
            Fill(dr);
        }

        internal Universe(Database db, int id)
            : base(db, EvePropertyType.Universe, id)
        {
            // Fetches its row by universeID; Fill then reads all eleven columns.
            Fill(db.ExecuteSingle("SELECT * FROM mapUniverse WHERE universeID=" + id));
        }

        void Fill(DbDataRow dr)
        {
            universeName = (string)dr["universeName"];
            x = (double)dr["x"];
            y = (double)dr["y"];
            z = (double)dr["z"];
            xMin = (double)dr["xMin"];
            yMin = (double)dr["yMin"];
            zMin = (double)dr["zMin"];
            xMax = (double)dr["xMax"];
            yMax = (double)dr["yMax"];
            zMax = (double)dr["zMax"];
            radius = (double)dr["radius"];
        }
    }
}
