/*
 * Graph that offers a ScanWorld operation.
 */
using UnityEngine;

namespace ZENVORIA.Nav
{
    public interface IScanningGraph
    {
        void ScanWorld();
    }
}
