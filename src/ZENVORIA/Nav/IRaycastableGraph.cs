using UnityEngine;

namespace ZENVORIA.Nav
{
	public interface IRaycastableGraph : INavGraph
	{
        bool Raycast(Vector3 start, Vector3 end, int areaMask); // Fastest, no allocation, but user should do own debug drawing
        bool Raycast(Vector3 start, Vector3 end, INavNode hint, int areaMask); // Faster, no allocation, but user should do own debug drawing
        bool Raycast(Vector3 start, Vector3 end, INavNode hint, out NavGraphHit hit, int areaMask); // Fast, no allocation, but user should do own debug drawing
        /// <summary>
        /// Only this overload reports every node it visits through trace, which makes it usable for
        /// debug drawing.
        /// </summary>
        bool Raycast(Vector3 start, Vector3 end, INavNode hint, out NavGraphHit hit, int areaMask, System.Action<INavNode> trace);
    }
}
