using System;
using System.Collections.Generic;

namespace Eve.Data
{
	/// <summary>
	/// A career speciality row. The career, graphic and skill list load on first access and are
	/// cached for the life of the object.
	/// </summary>
	public class CareerSpeciality : EveProperty
	{
		private int careerId;
		private string specialityName;
		private string description;
		private string shortDescription;
		private int graphicId;
		private int departmentId;
		private Career career;
		private Graphic graphic;
		private List<CareerSpecialitySkill> skills;

		public Career Career
		{
			get
			{
				if( career == null )
				{
					career = new Career( db, careerId );
				}

				return career;
			}
		}

		public string Name
		{
			get { return specialityName; }
		}

		public string Description
		{
			get { return description; }
		}

        public string ShortDescription
        {
            get { return shortDescription; }
        }

		public Graphic Graphic
		{
			get
			{
				if( graphic == null )
				{
					graphic = new Graphic( db, graphicId );
				}

				return graphic;
			}
		}

		public int DepartmentId
		{
			get { return departmentId; }
		}

        /// <summary>
        /// The first read runs one query and caches the result, so later rows added to the store
        /// are not seen. An empty result is cached as an empty list and never queried again.
        /// </summary>
        public List<CareerSpecialitySkill> Skills
        {
            get {
                if (skills == null)
                {
                    skills = new List<CareerSpecialitySkill>();
                    string query = "SELECT * FROM chrCareerSpecialitySkills WHERE specialityID=" + Id;
                    foreach (DbDataRow dr in db.ExecuteQuery(query))
                    {
                        // Each skill gets this speciality as its owner, so the skills do not load
                        // the speciality a second time.
                        skills.Add(new CareerSpecialitySkill(dr, this));
                    }
                }
                return skills;
            }
        }

		/// <summary>
		/// Builds from a row that was already fetched and runs no query. The row must carry
		/// specialityID.
		/// </summary>
		internal CareerSpeciality( DbDataRow dr )
			: base( dr.Database, EvePropertyType.CareerSpeciality, (int)dr["specialityID"] )
		{
			Fill( dr );
		}

		/// <summary>
		/// Runs one query at construction. The table name in this query differs from the skills
		/// table name, and the row is used exactly as ExecuteSingle returns it.
		/// </summary>
		internal CareerSpeciality( Database db, int id )
			: base( db, EvePropertyType.CareerSpeciality, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM chrCareerSpcialities WHERE specialityID=" + id ) );
		}

		/// <summary>
		/// Every cast here is unchecked, so a missing column or a value of another type throws when
		/// the row is read.
		/// </summary>
		private void Fill( DbDataRow dr )
		{
			careerId = (int)dr["careerID"];
			specialityName = (string)dr["specialityName"];
			description = (string)dr["description"];
			shortDescription = (string)dr["shortDescription"];
			graphicId = (int)dr["graphicID"];
			departmentId = (int)dr["departmentID"];
		}
	}

	public class Unit : EveProperty
	{
		private string unitName;
		private string displayName;
		private string description;

		public string Name
		{
			get { return unitName; }
		}

		public string DisplayName
		{
			get { return displayName; }
		}

		public string Description
		{
			get { return description; }
		}

		internal Unit( DbDataRow dr )
			: base( dr.Database, EvePropertyType.Unit, (int)dr["unitID"] )
		{
			Fill( dr );
		}

		internal Unit( Database db, int id )
			: base( db, EvePropertyType.Unit, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM eveUnits WHERE unitID=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			unitName = (string)dr["unitName"];
			displayName = (string)dr["displayName"];
			description = (string)dr["description"];
		}
	}

	/// <summary>
	/// Links a school to an agent by the agentIndex slot. The index is the association key and the
	/// agent is a separate value.
	/// </summary>
	public class SchoolAgent : EveAssociation<School, int>
	{
		private int agentId;
		private Agent agent;

		public School School
		{
			get { return From; }
		}

		public int Index
		{
			get { return To; }
		}

		public Agent Agent
		{
			get
			{
				if( agent == null )
				{
					agent = new Agent( db, agentId );
				}

				return agent;
			}
		}

		/// <summary>
		/// Always builds a new School for the row, so two SchoolAgent rows of the same school hold
		/// different School objects.
		/// </summary>
		internal SchoolAgent( DbDataRow dr )
			: base( dr.Database, new School( dr.Database, (int)dr["schoolID"] ), (int)dr["agentIndex"] )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			// The column name differs in case from the other ID columns. Whether that matters
			// depends on how DbDataRow looks names up.
			agentId = (int)dr["agentId"];
		}
	}

	public class RAMCompletedStatus : EveProperty
	{
		private string completedStatusText;
		private string description;

		public string Text
		{
			get { return completedStatusText; }
		}

		public string Description
		{
			get { return description; }
		}

		internal RAMCompletedStatus( DbDataRow dr )
			: base( dr.Database, EvePropertyType.RAMCompletedStatus, (int)dr["completedStatus"] )
		{
			Fill( dr );
		}

		internal RAMCompletedStatus( Database db, int id )
			: base( db, EvePropertyType.RAMCompletedStatus, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM ramCompletedStatuses WHERE completedStatus=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			completedStatusText = (string)dr["completedStatusText"];
			description = (string)dr["description"];
		}
	}

	/// <summary>
	/// A station operation. The activity, the station type for each race and the service list are
	/// each fetched once, on first access.
	/// </summary>
	public class Operation : EveProperty
	{
		private int activityId;
		private string operationName;
		private string description;
		/// <summary>
		/// Fill reads fringe, corridor, hub, border and ratio, but border has no public getter.
		/// </summary>
		private int fringe;
		private int corridor;
		private int hub;
		private int border;
		private int ratio;
		private int caldariStationTypeId;
		private int minmatarStationTypeId;
		private int amarrStationTypeId;
		private int gallenteStationTypeId;
		private int joveStationTypeId;
		private CorporateActivity activity;
		private StationType caldariStationType;
		private StationType minmatarStationType;
		private StationType amarrStationType;
		private StationType gallenteStationType;
		private StationType joveStationType;
		private List<Service> services;

		public CorporateActivity Activity
		{
			get
			{
				if( activity == null )
				{
					activity = new CorporateActivity( db, activityId );
				}

				return activity;
			}
		}

		public string Name
		{
			get { return operationName; }
		}

		public string Description
		{
			get { return description; }
		}

		public int Fringe
		{
			get { return fringe; }
		}

		public int Corridor
		{
			get { return corridor; }
		}

		public int Hub
		{
			get { return hub; }
		}

		public int Ratio
		{
			get { return ratio; }
		}

		public StationType CaldariStationType
		{
			get
			{
				if( caldariStationType == null )
				{
					caldariStationType = new StationType( db, caldariStationTypeId );
				}

				return caldariStationType;
			}
		}

		public StationType MinmatarStationType
		{
			get
			{
				if( minmatarStationType == null )
				{
					minmatarStationType = new StationType( db, minmatarStationTypeId );
				}

				return minmatarStationType;
			}
		}

		public StationType AmarrStationType
		{
			get
			{
				if( amarrStationType == null )
				{
					amarrStationType = new StationType( db, amarrStationTypeId );
				}

				return amarrStationType;
			}
		}

		public StationType GallenteStationType
		{
			get
			{
				if( gallenteStationType == null )
				{
					gallenteStationType = new StationType( db, gallenteStationTypeId );
				}

				return gallenteStationType;
			}
		}

		public StationType JoveStationType
		{
			get
			{
				if( joveStationType == null )
				{
					joveStationType = new StationType( db, joveStationTypeId );
				}

				return joveStationType;
			}
		}

		public List<Service> Services
		{
			get
			{
				if( services == null )
				{
					services = new List<Service>();
					// An inner join through staOperationServices. An operation with no linked
					// services gives an empty list, and that list stays cached.
					string query = "SELECT staServices.* FROM staServices, staOperationServices WHERE staServices.serviceID=staOperationServices.serviceID AND staOperationServices.operationID=" + Id;
					foreach( DbDataRow dr in db.ExecuteQuery( query ) )
					{
						services.Add( new Service( dr ) );
					}
				}

				return services;
			}
		}

		internal Operation( DbDataRow dr )
			: base( dr.Database, EvePropertyType.Operation, (int)dr["operationID"] )
		{
			Fill( dr );
		}

		internal Operation( Database db, int id )
			: base( db, EvePropertyType.Operation, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM staOperations WHERE operationID=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			activityId = (int)dr["activityID"];
			operationName = (string)dr["operationName"];
			description = (string)dr["description"];
			fringe = (int)dr["fringe"];
			corridor = (int)dr["corridor"];
			hub = (int)dr["hub"];
			border = (int)dr["border"];
			ratio = (int)dr["ratio"];
			caldariStationTypeId = (int)dr["caldariStationTypeID"];
			minmatarStationTypeId = (int)dr["minmatarStationTypeID"];
			amarrStationTypeId = (int)dr["amarrStationTypeID"];
			gallenteStationTypeId = (int)dr["gallenteStationTypeID"];
			joveStationTypeId = (int)dr["joveStationTypeID"];
		}
	}

	/// <summary>
	/// Keeps one MySQL connection per instance and reuses it across queries.
	/// </summary>
	internal class MySQLDatabase : Database
	{
		private MySql.Data.MySqlClient.MySqlConnection conn;

		public MySQLDatabase()
			: base( DatabaseType.MySQL )
		{
		}

		public override bool TableExists( string table )
		{
			// Both the table name and the schema name pass through EscapeLiteral, because they are
			// spliced straight into the SQL text.
			return (bool)ExecuteScalar( "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME='" + EscapeLiteral( table ) + "' AND TABLE_SCHEMA='" + EscapeLiteral( Name ) + "'" );
		}

		/// <summary>
		/// Doubles backslashes first and quotes after, so the backslashes added here are not
		/// doubled again. For example, a\'b becomes a\\''b. A null input returns null, and string
		/// concatenation then turns that into an empty literal.
		/// </summary>
		private static string EscapeLiteral( string value )
		{
			if( value == null )
			{
				return null;
			}

			return value.Replace( "\\", "\\\\" ).Replace( "'", "''" );
		}

		/// <summary>
		/// Closes and drops the cached connection when the connection string changes. It reopens a
		/// connection that is Closed or Broken. Any other state, such as Open or Connecting, is
		/// returned as it is.
		/// </summary>
		protected override System.Data.IDbConnection OpenConnection( string connectionString )
		{
			if( conn != null && conn.ConnectionString != connectionString )
			{
				conn.Close();
				conn = null;
			}

			if( conn == null )
			{
				conn = new MySql.Data.MySqlClient.MySqlConnection( connectionString );
			}

			if(( conn.State == System.Data.ConnectionState.Closed ) || ( conn.State == System.Data.ConnectionState.Broken ) )
			{
				conn.Open();
			}

			return conn;
		}

		/// <summary>
		/// The adapter and the command share the cached connection. Because of that, changing the
		/// connection string closes the connection under any adapter or command still in use.
		/// </summary>
		protected override System.Data.IDbDataAdapter GetDataAdapter( string query, string connectionString )
		{
			return new MySql.Data.MySqlClient.MySqlDataAdapter( query, (MySql.Data.MySqlClient.MySqlConnection)OpenConnection( connectionString ) );
		}

		protected override System.Data.IDbCommand GetCommand( string query, string connectionString )
		{
			return new MySql.Data.MySqlClient.MySqlCommand( query, (MySql.Data.MySqlClient.MySqlConnection)OpenConnection( connectionString ) );
		}
	}

	public class Division : EveProperty
	{
		private string divisionName;
		private string description;
		private string leaderType;

		public string Name
		{
			get { return divisionName; }
		}

		public string Description
		{
			get { return description; }
		}

		public string Leader
		{
			get { return leaderType; }
		}

		internal Division( DbDataRow dr )
			: base( dr.Database, EvePropertyType.Division, (int)dr["divisionID"] )
		{
			Fill( dr );
		}

		internal Division( Database db, int id )
			: base( db, EvePropertyType.Division, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM crpNPCDivisions WHERE divisionID=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			divisionName = (string)dr["divisionName"];
			description = (string)dr["description"];
			leaderType = (string)dr["leaderType"];
		}
	}

	/// <summary>
	/// A corporation's supply and demand figure for one item type.
	/// </summary>
	public class CorporationTrade : EveAssociation<Corporation, Type>
	{
		private double supplyDemand;

		public Corporation Corporation
		{
			get { return From; }
		}

		public Type Item
		{
			get { return To; }
		}

		public double SupplyDemand
		{
			get { return supplyDemand; }
		}

		/// <summary>
		/// Builds a new Corporation and a new Type from the row's IDs. The overload that takes a
		/// Corporation reuses the caller's object.
		/// </summary>
		internal CorporationTrade( DbDataRow dr )
			: base( dr.Database, new Corporation( dr.Database, (int)dr["corporationID"] ), new Type( dr.Database, (int)dr["typeID"] ) )
		{
			Fill( dr );
		}

		internal CorporationTrade( DbDataRow dr, Corporation corp )
			: base( dr.Database, corp, new Type( dr.Database, (int)dr["typeID"] ) )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			// An unboxing cast. The column must come back as a double, since a float or a decimal
			// would throw.
			supplyDemand = (double)dr["supplyDemand"];
		}
	}

	/// <summary>
	/// One key/value setting of an agent. The key (column k) is the association key.
	/// </summary>
	public class AgentConfig : EveAssociation<Agent, string>
	{
		private string v;

		public Agent Agent
		{
			get { return From; }
		}

		public string Key
		{
			get { return To; }
		}

		public string Value
		{
			get { return v; }
		}

		internal AgentConfig( DbDataRow dr )
			: base( dr.Database, new Agent( dr.Database, (int)dr["agentID"] ), (string)dr["k"] )
		{
			Fill( dr );
		}

		/// <summary>
		/// Reuses the owning agent so that listing an agent's settings does not build a new Agent
		/// per row.
		/// </summary>
		internal AgentConfig( DbDataRow dr, Agent agent )
			: base( dr.Database, agent, (string)dr["k"] )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			v = (string)dr["v"];
		}
	}

	/// <summary>
	/// A manufacturing installation type, read from its default-contents row. Only the assembly
	/// line type is resolved lazily.
	/// </summary>
	public class InstallationType : EveProperty
	{
		private int assemblyLineTypeId;
		private int uiGroupingId;
		private int quantity;
		private double costInstall;
		private double costPerHour;
		private int restrictionMask;
		private double discountPerGoodStandingPoint;
		private double surchargePerBadStandingPoint;
		private double minimumStanding;
		private double minimumCharSecurity;
		private double minimumCorpSecurity;
		private double maximumCharSecurity;
		private double maximumCorpSecurity;
		private AssemblyLineType assemblyLineType;

		public AssemblyLineType AssemblyLineType
		{
			get
			{
				if( assemblyLineType == null )
				{
					assemblyLineType = new AssemblyLineType( db, assemblyLineTypeId );
				}

				return assemblyLineType;
			}
		}

		public int Quantity
		{
			get { return quantity; }
		}

		public int UIGrouping
		{
			get { return uiGroupingId; }
		}

		public double InstallCost
		{
			get { return costInstall; }
		}

		public double CostPerHour
		{
			get { return costPerHour; }
		}

		public int RestrictionMask
		{
			get { return restrictionMask; }
		}

		public double GoodStandingDiscount
		{
			get { return discountPerGoodStandingPoint; }
		}

		public double BadStandingSurcharge
		{
			get { return surchargePerBadStandingPoint; }
		}

		public double MinimumStanding
		{
			get { return minimumStanding; }
		}

		public double MinimumCharacterSecurity
		{
			get { return minimumCharSecurity; }
		}

		public double MinimumCorporationSecurity
		{
			get { return minimumCorpSecurity; }
		}

		public double MaximumCharacterSecurity
		{
			get { return maximumCharSecurity; }
		}

		public double MaximumCorporationSecurity
		{
			get { return maximumCorpSecurity; }
		}

		internal InstallationType( DbDataRow dr )
			: base( dr.Database, EvePropertyType.InstallationType, (int)dr["installationTypeID"] )
		{
			Fill( dr );
		}

		internal InstallationType( Database db, int id )
			: base( db, EvePropertyType.InstallationType, id )
		{
			// Rows are keyed by installationTypeID alone. If several rows share an ID, the result
			// depends on which row ExecuteSingle returns.
			Fill( db.ExecuteSingle( "SELECT * FROM ramInstallationTypeDefaultContents WHERE installationTypeID=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			assemblyLineTypeId = (int)dr["assemblyLineTypeID"];
			uiGroupingId = (int)dr["UIGroupingID"];
			quantity = (int)dr["quantity"];
			costInstall = (double)dr["costInstall"];
			costPerHour = (double)dr["costPerHour"];
			restrictionMask = (int)dr["restrictionMask"];
			discountPerGoodStandingPoint = (double)dr["discountPerGoodStandingPoint"];
			surchargePerBadStandingPoint = (double)dr["surchargePerBadStandingPoint"];
			minimumStanding = (double)dr["minimumStanding"];
			minimumCharSecurity = (double)dr["minimumCharSecurity"];
			minimumCorpSecurity = (double)dr["minimumCorpSecurity"];
			maximumCharSecurity = (double)dr["maximumCharSecurity"];
			maximumCorpSecurity = (double)dr["maximumCorpSecurity"];
		}
	}

	/// <summary>
	/// Time and material multipliers that an assembly line type applies to one category.
	/// </summary>
	public class AssemblyLineTypeCategoryDetail : EveAssociation<AssemblyLineType, Category>
	{
		private double timeMultiplier;
		private double materialMultiplier;

		public AssemblyLineType AssemblyLineType
		{
			get { return From; }
		}

		public Category Category
		{
			get { return To; }
		}

		public double TimeMultiplier
		{
			get { return timeMultiplier; }
		}

		public double MaterialMultiplier
		{
			get { return materialMultiplier; }
		}

		internal AssemblyLineTypeCategoryDetail( DbDataRow dr )
			: base( dr.Database, new AssemblyLineType( dr.Database, (int)dr["assemblyLineTypeID"] ), new Category( dr.Database, (int)dr["categoryID"] ) )
		{
			Fill( dr );
		}

		internal AssemblyLineTypeCategoryDetail( DbDataRow dr, AssemblyLineType type )
			: base( dr.Database, type, new Category( dr.Database, (int)dr["categoryID"] ) )
		{
			Fill( dr );
		}

		private void Fill( DbDataRow dr )
		{
			timeMultiplier = (double)dr["timeMultiplier"];
			materialMultiplier = (double)dr["materialMultiplier"];
		}
	}

	/// <summary>
	/// A three-part association: the type, its parent type, and the meta group as the index.
	/// </summary>
	public class MetaType : EveAssociation<Type, Type, MetaGroup>
	{
		public Type Type
		{
			get { return From; }
		}

		public Type Parent
		{
			get { return To; }
		}

		public MetaGroup Group
		{
			get { return Index; }
		}

		internal MetaType( DbDataRow dr )
			: base( dr.Database, new Type( dr.Database, (int)dr["typeID"] ), new Type( dr.Database, (int)dr["parentTypeID"] ), new MetaGroup( dr.Database, (int)dr["metaGroupID"] ) )
		{
			Fill( dr );
		}

		/// <summary>
		/// The row carries no fields beyond the three keys, so there is nothing to fill.
		/// </summary>
		internal void Fill( DbDataRow dr )
		{
		}
	}
}
