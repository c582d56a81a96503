/*
 * Wraps one ramAssemblyLineTypes row. Names, multipliers and cost are kept directly, and the RAM
 * activity is resolved from its id on first read. Stations, category details and group details
 * each come from their own table through a query that runs once, on first use, and is then cached
 * for the object's lifetime. Each child row is built with this instance as its parent rather than
 * reloading the line type.
 */
using System.Collections.Generic;

namespace Eve.Data
{
	/// <summary>
	/// Specifies the assembly lines in all stations.
	/// </summary>
	public class AssemblyLineType : EveProperty
	{
		private string assemblyLineTypeName;

		private string description;

		private double baseTimeMultiplier;

		private double baseMaterialMultiplier;

		private double volume;

		private int activityId;

		private double minCostPerHour;

		public string Name
		{
			 get { return assemblyLineTypeName; }
		}

		public string Description
		{
			 get { return description; }
		}

		public double BaseTimeMultiplier
		{
			 get { return baseTimeMultiplier; }
		}

		public double BaseMaterialMultiplier
		{
			 get { return baseMaterialMultiplier; }
		}

		public double Volume
		{
			 get { return volume; }
		}

		private RAMActivity activity;

		public RAMActivity Activity
		{
			 get
			 {
				 if (activity == null)
				 {
					 activity = new RAMActivity(db, activityId);
				 }
				return activity;
			 }
		}

		public double MinimumCostPerHour
		{
			 get { return minCostPerHour; }
		}

		/// <summary>
		/// Filled from ramAssemblyLineStations on the first read of Stations. Later reads return
		/// the same list object, so callers share it and any change they make persists.
		/// </summary>
		private List<AssemblyLineStation> stations;

		public List<AssemblyLineStation> Stations
		{
			 get
			 {
				 if (stations == null)
				 {
					 stations = new List<AssemblyLineStation>();
					 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM ramAssemblyLineStations WHERE assemblyLineTypeID=" + Id))
					 {
						 stations.Add(new AssemblyLineStation(dr, this));
					 }
				 }
				return stations;
			 }
		}

		private Dictionary<Category, AssemblyLineTypeCategoryDetail> categoryDetail;

		/// <summary>
		/// Builds the per-category map on the first call and answers every call from it. A category
		/// with no detail row for this line type gives null.
		/// </summary>
		public AssemblyLineTypeCategoryDetail GetCategoryDetails(Category category)
		{
			 if (categoryDetail == null)
			 {
				 categoryDetail = new Dictionary<Category, AssemblyLineTypeCategoryDetail>();
				 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM ramAssemblyLineTypeDetailPerCategory WHERE assemblyLineTypeID=" + Id))
				 {
					 AssemblyLineTypeCategoryDetail td = new AssemblyLineTypeCategoryDetail(dr, this);
					 // Keyed by the detail's Category, so a lookup succeeds only when the passed
					 // Category equals that key under its own equality. If a category repeats, the
					 // last row wins.
					 categoryDetail[td.Category] = td;
				 }
			 }
			 if (categoryDetail.ContainsKey(category))
			 {
				 return categoryDetail[category];
			 }
			 return null;
		}

		private Dictionary<Group, AssemblyLineTypeGroupDetail> groupDetail;

		/// <summary>
		/// Same scheme as GetCategoryDetails, but over ramAssemblyLineTypeDetailPerGroup and keyed
		/// by Group.
		/// </summary>
		public AssemblyLineTypeGroupDetail GetGroupDetails(Group group)
		{
			 if (groupDetail == null)
			 {
				 groupDetail = new Dictionary<Group, AssemblyLineTypeGroupDetail>();
				 foreach (DbDataRow dr in db.ExecuteQuery("SELECT * FROM ramAssemblyLineTypeDetailPerGroup WHERE assemblyLineTypeID=" + Id))
				 {
					 AssemblyLineTypeGroupDetail td = new AssemblyLineTypeGroupDetail(dr, this);
					 groupDetail[td.Group] = td;
				 }
			 }
			 if (groupDetail.ContainsKey(group))
			 {
				 return groupDetail[group];
			 }
			 return null;
		}

		internal AssemblyLineType(DbDataRow dr) : base(dr.Database, EvePropertyType.AssemblyLineType, (int)dr["assemblyLineTypeID"])
		{
			Fill(dr);
		}

		/// <summary>
		/// Loads its own row by id, while the other constructor takes a row that was already
		/// fetched.
		/// </summary>
		internal AssemblyLineType(Database db, int id) : base(db, EvePropertyType.AssemblyLineType, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM ramAssemblyLineTypes WHERE assemblyLineTypeID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			assemblyLineTypeName = (string)dr["assemblyLineTypeName"];
			description = (string)dr["description"];
			baseTimeMultiplier = (double)dr["baseTimeMultiplier"];
			baseMaterialMultiplier = (double)dr["baseMaterialMultiplier"];
			volume = (double)dr["volume"];
			activityId = (int)dr["activityID"];
			minCostPerHour = (double)dr["minCostPerHour"];
		}
	}
}
