/*
 * Flush modes for a zlib stream, from None at 0 to Finish at 4.
 */
namespace BestHTTP.Decompression.Zlib
{
	public enum FlushType
	{
		None,
		Partial,
		Sync,
		Full,
		Finish
	}
}
