/*
 * Callback handed a ConnectionBase when a connection is recycled.
 */
using BestHTTP.Extensions;

namespace BestHTTP
{
	internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);
}
