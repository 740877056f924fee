/*
 * Receives periodic updates that carry a TimeSpan difference.
 */
using System;

namespace BestHTTP.Extensions
{
	public interface IHeartbeat
	{
		void OnHeartbeatUpdate(TimeSpan dif);
	}
}
