using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Shared pieces of the unit mesh merging: the damage textures that wrecked units are drawn with,
    /// and the shader properties they are bound to.
    /// </summary>
    public class MechMeshMerge : MonoBehaviour
    {
        public static class Uniforms
        {
            public static readonly int _DamageAlbedoMap = Shader.PropertyToID("_DamageAlbedoMap");
            public static readonly int _DamageNormalMap = Shader.PropertyToID("_DamageNormalMap");
        }

        /// <summary>Damage textures; set once by the scene's merger, null until then (the material keeps its own).</summary>
        public static Texture2D damageAlbedo;
        public static Texture2D damageNormal;

        public Texture2D damageAlbedoTexture;
        public Texture2D damageNormalTexture;

        private void Awake()
        {
            if (damageAlbedoTexture != null)
            {
                damageAlbedo = damageAlbedoTexture;
            }
            if (damageNormalTexture != null)
            {
                damageNormal = damageNormalTexture;
            }
        }
    }
}
