/*
 * Internal update kinds: Unknown, Schema, Data and Differential.
 */
namespace Eve.Data
{
	internal enum UpdateType
	{
		Unknown,
		Schema,
		Data,
		Differential,
	}
}
