/*
 * Internal deflate levels Store, Fast and Slow, numbered 0 to 2.
 */
namespace BestHTTP.Decompression.Zlib
{
	internal enum DeflateFlavor
	{
		Store,
		Fast,
		Slow
	}
}
