/*
 * Database kind passed to the EveData constructor, as the example and tests do with SQLite.
 */
namespace Eve.Data
{
	public enum DatabaseType
	{
		SQLite,
		MySQL,
		GenericSQL,
	}
}
