/*
 * Container of nav nodes with bounds, indexed from zero up to NodeCount.
 */
using UnityEngine;

namespace ZENVORIA.Nav
{
    public interface INavNodeHolder
    {
        Bounds Bounds { get; }

        int NodeCount { get; }

        INavNode GetNode(int i);
    }
}
