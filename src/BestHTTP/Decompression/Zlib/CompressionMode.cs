/*
 * Direction of a zlib stream: compress or decompress.
 */
namespace BestHTTP.Decompression.Zlib
{
	public enum CompressionMode
	{
		Compress,
		Decompress
	}
}
