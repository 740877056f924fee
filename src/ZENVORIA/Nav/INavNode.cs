/*
 * A navigation graph node: an integer world position, indexed connections with optional traversal
 * cost, and its parent holder.
 */
using ZENVORIA.Math;

namespace ZENVORIA.Nav
{
    public interface INavNode
    {
        NvInt3 WorldPosition { get; }
        int ConnectionCount { get; }
        INavNode GetConnection(int index);
        INavNode GetConnectionAndCost(int index, out float cost);

        INavNodeHolder Parent { get; }
    }
}
