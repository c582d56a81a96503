using System;

namespace Eve.Data
{
	/// <summary>
	/// Called when an update query fails. The bool it returns is what the caller goes by.
	/// </summary>
	public delegate bool UpdateExceptionHandler(string query, Exception e);

	public enum DatabaseType
	{
		SQLite,
		MySQL,
		GenericSQL,
	}

	internal enum CompressionType
	{
		Unknown,
		None,
		GZip,
	}

	internal enum UpdateType
	{
		Unknown,
		Schema,
		Data,
		Differential,
	}

	public enum EvePropertyType
	{
		Type,
		AgentType,
		Division,
		Operation,
		StationType,
		Graphic,
		CorporateActivity,
		Group,
		Race,
		Category,
		MarketGroup,
		Ancestry,
		Bloodline,
		AssemblyLine,
		AssemblyLineType,
		CharacterAttribute,
		Attribute,
		BlueprintType,
		Career,
		CareerSpeciality,
		ControlTowerResourcePurpose,
		Effect,
		Flag,
		InstallationType,
		Landmark,
		MetaGroup,
		RAMActivity,
		RAMCompletedStatus,
		School,
		Service,
		Unit,
		Universe,
	}

	/// <summary>
	/// Explicit values. The gaps between them leave room for new entries without renumbering the
	/// existing ones.
	/// </summary>
	public enum EveObjectType
	{
		Faction = 5,
		Corporation = 10,
		Agent = 30,
		Region = 100,
		Constellation = 200,
		SolarSystem = 300,
		Celestial = 400,
		Station = 600,
	}
}
