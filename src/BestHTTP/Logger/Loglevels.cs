/*
 * Byte log levels ordered from All at 0 up to None at 5.
 */
namespace BestHTTP.Logger
{
	public enum Loglevels : byte
	{
		All,
		Information,
		Warning,
		Error,
		Exception,
		None
	}
}
