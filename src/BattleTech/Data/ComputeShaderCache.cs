namespace BattleTech.Data
{
    using UnityEngine;

    /// <summary>Compute shaders loaded through the DataManager, by resource id.</summary>
    public class ComputeShaderCache : ObjectCache<ComputeShader>
    {
        /// <summary>The cached shader; one not cached yet is loaded from Resources and kept (null if none).</summary>
        public ComputeShader GetShader(string id)
        {
            ComputeShader shader = GetAsset(id) as ComputeShader;
            if (shader == null)
            {
                shader = Resources.Load<ComputeShader>(id);
                if (shader != null)
                {
                    AddAsset(id, shader);
                }
            }
            return shader;
        }
    }
}
