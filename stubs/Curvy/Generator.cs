// Stand-in for the spline plug-in's mesh generator (FluffyUnderware.Curvy.Generator and .Modules): component types only, nothing is generated.
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>Runs a graph of generator modules in the editor; here a plain component.</summary>
    public class CurvyGenerator : MonoBehaviour { }

    /// <summary>Marks a mesh made by a generator.</summary>
    public class CGMeshResource : MonoBehaviour { }
}

namespace FluffyUnderware.Curvy.Generator.Modules
{
    public class CreateMesh : MonoBehaviour { }

    public class BuildVolumeMesh : MonoBehaviour { }
}

namespace FluffyUnderware.DevTools.Extensions
{
    /// <summary>Array helpers of the plug-in's tool kit.</summary>
    public static class ArrayExt
    {
        public static int IndexOf<T>(this T[] array, T item)
        {
            return System.Array.IndexOf(array, item);
        }

        /// <summary>A copy of the array without the first occurrence of the item.</summary>
        public static T[] Remove<T>(this T[] array, T item)
        {
            int i = System.Array.IndexOf(array, item);
            if (i < 0) return array;
            var copy = new T[array.Length - 1];
            System.Array.Copy(array, 0, copy, 0, i);
            System.Array.Copy(array, i + 1, copy, i, copy.Length - i);
            return copy;
        }
    }
}
