/*
 * Wraps one chrSchools row. It keeps ids for the race, graphic, corporation, two agents and
 * career, and builds each of those objects on the first read of its property. Agents joins
 * chrSchoolAgents to agtAgents in one query and maps each agent by its index within the school.
 */
using System.Collections.Generic;

namespace Eve.Data
{
	/// <summary>
	/// Specifies the Schools in which the characters will be trained. Each School has Agents which the characters use are intermediaries to get their Skills.
	/// </summary>
	public class School : EveProperty
	{
		private int raceId;

		private string schoolName;

		private string description;

		private int graphicId;

		private int corporationId;

		private int agentId;

		private int newAgentId;

		private int tutorialContentId;

		private int careerId;

		private Race race;

		public Race Race
		{
			 get
			 {
				 if (race == null)
				 {
					 race = new Race(db, raceId);
				 }
				return race;
			 }
		}

		public string name
		{
			 get { return schoolName; }
		}

		public string Description
		{
			 get { return description; }
		}

		private Graphic graphic;

		public Graphic Graphic
		{
			 get
			 {
				 if (graphic == null)
				 {
					 graphic = new Graphic(db, graphicId);
				 }
				return graphic;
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

		private Agent agent;

		/// <summary>
		/// Built from agentID, while NewAgent uses newAgentID. The two are separate cached objects
		/// even when both ids match.
		/// </summary>
		public Agent TutorialAgent
		{
			 get
			 {
				 if (agent == null)
				 {
					 agent = new Agent(db, agentId);
				 }
				return agent;
			 }
		}

		private Agent newAgent;

		public Agent NewAgent
		{
			 get
			 {
				 if (newAgent == null)
				 {
					 newAgent = new Agent(db, newAgentId);
				 }
				return newAgent;
			 }
		}

		public int TutorialContentId
		{
			 get { return tutorialContentId; }
		}

		private Career career;

		public Career Career
		{
			 get
			 {
				 if (career == null)
				 {
					 career = new Career(db, careerId);
				 }
				return career;
			 }
		}

		/// <summary>
		/// Keyed by agentIndex from chrSchoolAgents, not by agent id.
		/// </summary>
		private Dictionary<int, Agent> agents;

		public Dictionary<int, Agent> Agents
		{
			 get
			 {
				 if (agents == null)
				 {
					 agents = new Dictionary<int, Agent>();
					 // agentIndex is joined onto the agtAgents row so that each Agent is built
					 // from the row itself, with no further query per agent.
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT agtAgents.*, chrSchoolAgents.agentIndex FROM chrSchoolAgents, agtAgents WHERE agtAgents.agentID=chrSchoolAgents.agentID AND chrSchoolAgents.schoolID=" + Id))
					 {
						 // If an agentIndex repeats, the last row's agent wins. The dictionary is
						 // returned directly, so callers share it.
						 agents[(int)dr["agentIndex"]] = new Agent(dr);
					 }
				 }
				return agents;
			 }
		}

		internal School(DbDataRow dr) : base(dr.Database, EvePropertyType.School, (int)dr["schoolID"])
		{
			Fill(dr);
		}

		/// <summary>
		/// Loads the row by schoolID; the other constructor takes a row that was already fetched.
		/// </summary>
		internal School(Database db, int id) : base(db, EvePropertyType.School, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM chrSchools WHERE schoolID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			raceId = (int)dr["raceID"];
			schoolName = (string)dr["schoolName"];
			description = (string)dr["description"];
			graphicId = (int)dr["graphicID"];
			corporationId = (int)dr["corporationID"];
			agentId = (int)dr["agentID"];
			newAgentId = (int)dr["newAgentID"];
			// TutorialContentId stays a plain number; no content object is built from it.
			tutorialContentId = (int)dr["tutorialContentID"];
			careerId = (int)dr["careerID"];
		}
	}
}
