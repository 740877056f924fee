/*
 * Adds uvAnimationRate times the frame time to a texture offset every LateUpdate and applies it to
 * one material's named texture while the renderer is enabled.
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour {
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";
    public int materialIndex = 0;

    Vector2 uvOffset = Vector2.zero;

    void LateUpdate() {
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if (GetComponent<Renderer>().enabled) {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
