/*
 * Deflate strategies, with Default as 0.
 */
namespace BestHTTP.Decompression.Zlib
{
	public enum CompressionStrategy
	{
		Default,
		Filtered,
		HuffmanOnly
	}
}
