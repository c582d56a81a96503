/*
 * Holds one station operation row: its name, description, integer figures, an activity, five
 * station types and a list of services. Related objects are built from stored ids only on first
 * read and then reused. Services runs a join once and caches the result. Either constructor ends
 * in Fill, which reads the columns into fields.
 */
using System.Collections.Generic;

namespace Eve.Data
{
	public class Operation : EveProperty
	{
		private int activityId;
		private string operationName;
		private string description;
		private int fringe;
		private int corridor;
		private int hub;
		private int border;
		private int ratio;
		/// <summary>
		/// Raw ids read by Fill; each becomes a StationType only when its property is first read.
		/// </summary>
		private int caldariStationTypeId;
		private int minmatarStationTypeId;
		private int amarrStationTypeId;
		private int gallenteStationTypeId;
		private int joveStationTypeId;
		private CorporateActivity activity;
		/// <summary>
		/// Caches for the station type properties; each stays null until its property is first
		/// read.
		/// </summary>
		private StationType caldariStationType;
		private StationType minmatarStationType;
		private StationType amarrStationType;
		private StationType gallenteStationType;
		private StationType joveStationType;
		/// <summary>
		/// Null until Services is first read; afterwards the same list is returned.
		/// </summary>
		private List<Service> services;

		public CorporateActivity Activity
		{
			get
			{
				// Built from activityId on the first read and reused after that.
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

		/// <summary>
		/// Fringe, Corridor, Hub and Ratio return the stored integers unchanged.
		/// </summary>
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
				// Each of the five station type getters follows this pattern against its own id
				// and cache field.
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
				// Runs the query once per object; an operation with no services gets an empty
				// list, which is cached too, so the query is not repeated.
				if( services == null )
				{
					services = new List<Service>();
					// Joins staServices to staOperationServices on serviceID, keeps the links for
					// this operation's Id and selects only the staServices columns.
					string query = "SELECT staServices.* FROM staServices, staOperationServices WHERE staServices.serviceID=staOperationServices.serviceID AND staOperationServices.operationID=" + Id;
					foreach( DbDataRow dr in db.ExecuteQuery( query ) )
					{
						// Each Service is built from its joined row, not looked up again by id.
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
			// Fetches the operation's own row by operationID before filling.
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
}
