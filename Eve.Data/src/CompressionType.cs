/*
 * Internal tag for how something is compressed: Unknown, None or GZip.
 */
namespace Eve.Data
{
	internal enum CompressionType
	{
		Unknown,
		None,
		GZip,
	}
}
