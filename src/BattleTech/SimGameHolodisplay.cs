using UnityEngine;

namespace BattleTech
{
    /// <summary>A hologram screen in the ship: shows the picture of the current conversation.</summary>
    public class SimGameHolodisplay : MonoBehaviour
    {
        public Renderer screenRenderer;
        public string textureProperty = "_MainTex";

        public Texture2D CurrentTexture { get; private set; }

        public void SetTexture(Texture2D texture)
        {
            CurrentTexture = texture;
            Renderer target = screenRenderer != null ? screenRenderer : GetComponent<Renderer>();
            if (target != null && target.material != null)
            {
                target.material.SetTexture(textureProperty, texture);
            }
        }
    }
}
