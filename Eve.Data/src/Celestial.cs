/*
 * Holds the statistics row for one celestial from mapCelestialStatistics. It copies all nineteen
 * columns into fields at construction and exposes them through read-only getters that never query
 * again.
 */
namespace Eve.Data {
    public class Celestial : EveObject {
        private double temperature;
        private string spectralClass;
        private double luminosity;
        private double age;
        private double life;
        private double orbitRadius;
        private double eccentricity;
        private double massDust;
        private double massGas;
        private bool fragmented;
        private double density;
        private double surfaceGravity;
        private double escapeVelocity;
        private double orbitPeriod;
        private double rotationRate;
        private bool locked;
        private double pressure;
        private double radius;
        private double mass;

        /// <summary>
        /// The getters return the stored values unchanged; this class does no conversion or
        /// calculation.
        /// </summary>
        public double Temperature {
            get { return temperature; }
        }

        public string SpectralClass {
            get { return spectralClass; }
        }

        public double Luminosity {
            get { return luminosity; }
        }

        public double Age {
            get { return age; }
        }

        public double Life {
            get { return life; }
        }

        public double OrbitRadius {
            get { return orbitRadius; }
        }

        public double Eccentricity {
            get { return eccentricity; }
        }

        public double DustMass {
            get { return massDust; }
        }

        public double GasMass {
            get { return massGas; }
        }

        public bool Fragmented {
            get { return fragmented; }
        }

        public double Density {
            get { return density; }
        }

        public double SurfaceGravity {
            get { return surfaceGravity; }
        }

        public double EscapeVelocity {
            get { return escapeVelocity; }
        }

        public double OrbitPeriod {
            get { return orbitPeriod; }
        }

        public double RotationRate {
            get { return rotationRate; }
        }

        public bool Locked {
            get { return locked; }
        }

        public double Pressure {
            get { return pressure; }
        }

        public double Radius {
            get { return radius; }
        }

        public double Mass {
            get { return mass; }
        }

        /// <summary>
        /// Takes the id from the row's celestialID and hands it to the base with the Celestial
        /// object kind before copying the columns.
        /// </summary>
        internal Celestial(DbDataRow dr) : base(dr.Database, EveObjectType.Celestial, (int)dr["celestialID"]) {
            Fill(dr);
        }

        /// <summary>
        /// Fetches exactly one row by celestialID through ExecuteSingle, so the caller supplies
        /// only the id.
        /// </summary>
        internal Celestial(Database db, int id)
            : base(db, EveObjectType.Celestial, id) {
            Fill(db.ExecuteSingle("SELECT * FROM mapCelestialStatistics WHERE celestialID=" + id));
        }

        /// <summary>
        /// Every value is copied at construction, so later getter calls never touch the database. A
        /// column whose stored type differs from its cast makes construction throw.
        /// </summary>
        private void Fill(DbDataRow dr) {
            temperature = (double)dr["temperature"];
            // spectralClass is the only text column; apart from the fragmented and locked flags,
            // the rest are doubles.
            spectralClass = (string)dr["spectralClass"];
            luminosity = (double)dr["luminosity"];
            age = (double)dr["age"];
            life = (double)dr["life"];
            orbitRadius = (double)dr["orbitRadius"];
            eccentricity = (double)dr["eccentricity"];
            massDust = (double)dr["massDust"];
            massGas = (double)dr["massGas"];
            fragmented = (bool)dr["fragmented"];
            density = (double)dr["density"];
            surfaceGravity = (double)dr["surfaceGravity"];
            escapeVelocity = (double)dr["escapeVelocity"];
            orbitPeriod = (double)dr["orbitPeriod"];
            rotationRate = (double)dr["rotationRate"];
            locked = (bool)dr["locked"];
            pressure = (double)dr["pressure"];
            radius = (double)dr["radius"];
            mass = (double)dr["mass"];
        }
    }
}
