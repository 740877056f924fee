/*
 * Signatures that convert an input value to another type, one untyped and internal, one typed and
 * public.
 */
namespace LitJson
{
	internal
	delegate object ImporterFunc (object input);
	public
	delegate TValue ImporterFunc<TJson,TValue> (TJson input);
}
