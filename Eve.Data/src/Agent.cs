/*
 * Holds one agent row from agtAgents. Both constructors hand the row to Fill, which keeps only
 * foreign ids and plain numbers. Division, Corporation, Station and AgentType build their objects
 * from those ids the first time they are read, then reuse them. Configuration entries from
 * agtConfig share one dictionary: the indexer fills it one key at a time, and FillConfiguration
 * fills it completely the first time Configuration or ConfigurationKeys is read.
 */
using System;
using System.Collections.Generic;

namespace Eve.Data
{
	/// <summary>
	/// Agents are NPCs that provide Missions, Storylines, Epic Arcs and Research.
	/// </summary>
	public class Agent : EveObject
	{
		private int divisionId;

		private int corporationId;

		private int stationId;

		private int level;

		private int quality;

		private int agentTypeId;

		private Division division;

		public Division Division
		{
			 get
			 {
				 if (division == null)
				 {
					 division = new Division(db, divisionId);
				 }
				return division;
			 }
		}

		private Corporation corporation;

		public Corporation Corporation
		{
			 get
			 {
				 if (corporation == null)
				 {
					 corporation = new Corporation(db, corporationId);
				 }
				return corporation;
			 }
		}

		private Station station;

		public Station Station
		{
			 get
			 {
				 if (station == null)
				 {
					 station = new Station(db, stationId);
				 }
				return station;
			 }
		}

		public int Level
		{
			 get { return level; }
		}

		public int Quality
		{
			 get { return quality; }
		}

		private AgentType agentType;

		public AgentType AgentType
		{
			 get
			 {
				 if (agentType == null)
				 {
					 agentType = new AgentType(db, agentTypeId);
				 }
				return agentType;
			 }
		}

		/// <summary>
		/// Cache of configuration entries by key, shared by the indexer and FillConfiguration.
		/// </summary>
		private Dictionary<string, AgentConfig> configuration = new Dictionary<string, AgentConfig>();

		private bool retrieveAllConfig;

		public IEnumerable<AgentConfig> Configuration
		{
			get
			{
			 	if (!retrieveAllConfig)
			 	{
					FillConfiguration();
			 	}
			 	return configuration.Values;
			}
		}

		public IEnumerable<string> ConfigurationKeys
		{
			get
			{
			 	if (!retrieveAllConfig)
			 	{
					FillConfiguration();
			 	}
			 	return configuration.Keys;
			}
		}

		/// <summary>
		/// Looks the key up in the cache first and queries agtConfig only on a miss. A key with no
		/// row returns null and is not cached, so every later read of that key queries again.
		/// </summary>
		public AgentConfig this[string key]
		{
			get
			{
				if (!configuration.ContainsKey(key))
				{
					// Single quotes in the key are doubled so the key stays inside the SQL string
					// literal; for example o'x becomes 'o''x'.
					DbDataRow dr = db.ExecuteSingle("SELECT * FROM agtConfig WHERE agentID=" + Id + " AND k='" + key.Replace("'", "''") + "'");
					if (dr != null)
					{
						configuration[key] = new AgentConfig(dr);
					}
					else
					{
						return null;
					}
				}
				return configuration[key];
			}
		}

		internal Agent(DbDataRow dr) : base(dr.Database, EveObjectType.Agent, (int)dr["agentID"])
		{
			Fill(dr);
		}

		internal Agent(Database db, int id) : base(db, EveObjectType.Agent, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM agtAgents WHERE agentID=" + id));
		}

		/// <summary>
		/// Loads every agtConfig row of this agent into the cache, replacing any entry the indexer
		/// already stored under the same key. It then sets retrieveAllConfig so later reads skip
		/// the query.
		/// </summary>
		private void FillConfiguration()
		{
			foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM agtConfig WHERE agentID=" + Id))
			{
				AgentConfig ac = new AgentConfig(dr, this);
				configuration[ac.Key] = ac;
			}
			retrieveAllConfig = true;
		}

		private void Fill(DbDataRow dr)
		{
			divisionId = (int)dr["divisionID"];
			corporationId = (int)dr["corporationID"];
			stationId = (int)dr["stationID"];
			level = (int)dr["level"];
			quality = (int)dr["quality"];
			agentTypeId = (int)dr["agentTypeID"];
		}
	}
}
