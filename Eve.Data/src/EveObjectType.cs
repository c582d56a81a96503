/*
 * Object kinds with explicit, spaced integer values, so converting to or from int keeps those
 * exact numbers.
 */
namespace Eve.Data
{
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
