/*
 * A polygon-shaped nav node that exposes its vertices and their indices.
 */
using ZENVORIA.Math;

namespace ZENVORIA.Nav
{
    public interface IPolygonNavNode : INavNode
    {
        int VertexCount { get; }

        NvInt3 GetVertex(int i);

        int GetVertexIndex(int i);
    }
}
