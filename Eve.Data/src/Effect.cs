/*
 * Holds one effect definition read from dgmEffects. Plain values such as the name, category, flags
 * and expression IDs are copied out of the row in Fill, while the graphic and the eight linked
 * attributes are kept as IDs. Each of those becomes a Graphic or Attribute object only when its
 * property is first read. Either constructor ends in Fill: one takes a row the caller already has,
 * and the other fetches the row by effectID. Each lazily built object is cached in its field, so
 * repeated reads return the same instance and build it at most once.
 */
using System;

namespace Eve.Data
{
    public class Effect : EveProperty
    {
        string effectName;
        int effectCategory;
        int preExpression;
        int postExpression;
        string description;
        string guid;
        int graphicId;
        Graphic graphic;
        bool isOffensive;
        bool isAssistance;
        /// <summary>
        /// Attribute IDs read from the row; the matching Attribute fields below stay null until the
        /// getter that needs them runs.
        /// </summary>
        int durationAttributeId;
        int trackingSpeedAttributeId;
        int dischargeAttributeId;
        int rangeAttributeId;
        int falloffAttributeId;
        bool disallowAutoRepeat;
        bool published;
        string displayName;
        bool isWarpSafe;
        bool rangeChance;
        bool electronicChance;
        bool propulsionChance;
        int distribution;
        string sfxName;
        int npcUsageChanceAttributeId;
        int npcActivationChanceAttributeId;
        int fittingUsageChanceAttributeId;
        /// <summary>
        /// Caches for the lazily built attributes. A null here means the getter has not been read
        /// yet, not that the effect lacks that attribute.
        /// </summary>
        Attribute duration;
        Attribute trackingSpeed;
        Attribute discharge;
        Attribute range;
        Attribute falloff;
        Attribute npcUsageChance;
        Attribute npcActivationChance;
        Attribute fittingUsageChance;

        /// <summary>
        /// The name of the effect
        /// </summary>
        public string Name
        {
            get { return effectName; }
        }

        public int Category
        {
            get { return effectCategory; }
        }

        /// <summary>
        /// The pre-expression of the effect
        /// </summary>
        public int PreExpression
        {
            // Returned as the stored integer ID; no object is built for it, unlike the attribute
            // getters.
            get { return preExpression; }
        }

        /// <summary>
        /// The post-expression of the effect
        /// </summary>
        public int PostExpression
        {
            get { return postExpression; }
        }

        /// <summary>
        /// THe description of the effect
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// The GUID of the effect
        /// </summary>
        public string GUID
        {
            get { return guid; }
        }

        /// <summary>
        /// The graphic of the effect
        /// </summary>
        public Graphic Graphic
        {
            // Built from graphicID on the first read using the inherited db, then cached.
            get
            {
                if (graphic == null)
                    graphic = new Graphic(db, graphicId);
                return graphic;
            }
        }

        /// <summary>
        /// Is this an offensive effect
        /// </summary>
        public bool IsOffensive
        {
            get { return isOffensive; }
        }

        /// <summary>
        /// Is this an assistance effect
        /// </summary>
        public bool IsAssistance
        {
            get { return isAssistance; }
        }

        /// <summary>
        /// The duration attribute
        /// </summary>
        public Attribute Duration
        {
            // On the first read this builds the Attribute from its stored ID, and every later read
            // returns that cached object; the other attribute getters below work the same way.
            get
            {
                if (duration == null)
                    duration = new Attribute(db, durationAttributeId);
                return duration;
            }
        }

        public Attribute TrackingSpeed
        {
            get
            {
                if (trackingSpeed == null)
                    trackingSpeed = new Attribute(db, trackingSpeedAttributeId);
                return trackingSpeed;
            }
        }

        public Attribute Discharge
        {
            get
            {
                if (discharge == null)
                    discharge = new Attribute(db, dischargeAttributeId);
                return discharge;
            }
        }

        public Attribute Range
        {
            get
            {
                if (range == null)
                    range = new Attribute(db, rangeAttributeId);
                return range;
            }
        }

        public Attribute Falloff
        {
            get
            {
                if (falloff == null)
                    falloff = new Attribute(db, falloffAttributeId);
                return falloff;
            }
        }

        public bool DisallowAutoRepeat
        {
            get { return disallowAutoRepeat; }
        }

        public bool Published
        {
            get { return published; }
        }

        public string DisplayName
        {
            get { return displayName; }
        }

        public bool IsWarpSafe
        {
            get { return isWarpSafe; }
        }

        public bool RangeChance
        {
            get { return rangeChance; }
        }

        public bool ElectronicChance
        {
            get { return electronicChance; }
        }

        public bool PropulsionChance
        {
            get { return propulsionChance; }
        }

        public int Distribution
        {
            get { return distribution; }
        }

        public string SFXName
        {
            get { return sfxName; }
        }

        /// <summary>
        /// Built from npcUsageChanceAttributeID on first read, independently of the other two
        /// chance attributes.
        /// </summary>
        public Attribute NPCUsageChance
        {
            get
            {
                if (npcUsageChance == null)
                    npcUsageChance = new Attribute(db, npcUsageChanceAttributeId);
                return npcUsageChance;
            }
        }

        public Attribute NPCActivationChance
        {
            get
            {
                if (npcActivationChance == null)
                    npcActivationChance = new Attribute(db, npcActivationChanceAttributeId);
                return npcActivationChance;
            }
        }

        public Attribute FittingUsageChance
        {
            get
            {
                if (fittingUsageChance == null)
                    fittingUsageChance = new Attribute(db, fittingUsageChanceAttributeId);
                return fittingUsageChance;
            }
        }

        /// <summary>
        /// Used when the effect row is already in hand, such as from a query over many effects; the
        /// ID passed to the base comes from the row's effectID column.
        /// </summary>
        internal Effect(DbDataRow dr)
            : base(dr.Database, EvePropertyType.Effect, (int)dr["effectID"])
        {
            Fill(dr);
        }

        /// <summary>
        /// Fetches one row by ID with its own query before filling; the id is written into the SQL
        /// text as a number.
        /// </summary>
        internal Effect(Database db, int id)
            : base(db, EvePropertyType.Effect, id)
        {
            Fill(db.ExecuteSingle("SELECT * FROM dgmEffects WHERE effectID=" + id));
        }

        /// <summary>
        /// Copies every column straight into a field. Only IDs are stored for the graphic and
        /// attributes, which the getters resolve later.
        /// </summary>
        void Fill(DbDataRow dr)
        {
            effectName = (string)dr["effectName"];
            effectCategory = (int)dr["effectCategory"];
            // Expression IDs are kept as raw ints; nothing in this class resolves them to other
            // objects.
            preExpression = (int)dr["preExpression"];
            postExpression = (int)dr["postExpression"];
            description = (string)dr["description"];
            guid = (string)dr["guid"];
            graphicId = (int)dr["graphicID"];
            isOffensive = (bool)dr["isOffensive"];
            isAssistance = (bool)dr["isAssistance"];
            durationAttributeId = (int)dr["durationAttributeID"];
            trackingSpeedAttributeId = (int)dr["trackingSpeedAttributeID"];
            dischargeAttributeId = (int)dr["dischargeAttributeID"];
            rangeAttributeId = (int)dr["rangeAttributeID"];
            falloffAttributeId = (int)dr["falloffAttributeID"];
            disallowAutoRepeat = (bool)dr["disallowAutoRepeat"];
            published = (bool)dr["published"];
            displayName = (string)dr["displayName"];
            isWarpSafe = (bool)dr["isWarpSafe"];
            rangeChance = (bool)dr["rangeChance"];
            electronicChance = (bool)dr["electronicChance"];
            propulsionChance = (bool)dr["propulsionChance"];
            distribution = (int)dr["distribution"];
            sfxName = (string)dr["sfxName"];
            npcUsageChanceAttributeId = (int)dr["npcUsageChanceAttributeID"];
            npcActivationChanceAttributeId = (int)dr["npcActiviationChanceAttributeID"];
            fittingUsageChanceAttributeId = (int)dr["fittingUsageChanceAttributeID"];
        }
    }
}
