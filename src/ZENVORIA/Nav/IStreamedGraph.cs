/*
 * Dirtyable graph that is told when regions are enabled or disabled, and reports when busy.
 */
using UnityEngine;

namespace ZENVORIA.Nav
{
    public interface IStreamedGraph : IDirtyableGraph
    {
        bool IsBusy { get; }
        void RegionEnabled(Bounds bounds);
        void RegionDisabled(Bounds bounds);
    }
}
