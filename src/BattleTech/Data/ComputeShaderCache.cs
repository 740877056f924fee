namespace BattleTech.Data
{
    using UnityEngine;

    /// <summary>Compute shaders loaded through the DataManager, by resource id.</summary>
    public class ComputeShaderCache : ObjectCache<ComputeShader>
    {
    }
}
