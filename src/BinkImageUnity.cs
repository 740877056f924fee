using UnityEngine;
using BinkPlugin;
 
/// <summary>
/// Shows a Bink video on this object's renderer. The shader needs a _MainTex slot, and the object
/// should be a Quad or Plane.
/// </summary>
public class BinkImageUnity : MonoBehaviour
{
// This sample script shows how to display a Bink video on a GameObject.
// The shader used must be one with two textures (use _MainTex).
// Apply the shader to a Quad or Plane, and apply the script to the GameObject.
[SerializeField]
 public string binkname;

 void Start()
 {
   // Renderer.material gives this renderer its own material copy, so other objects sharing the
   // material keep their texture.
   GetComponent<Renderer>().material.SetTexture("_MainTex", (Texture)Bink.CreateImage(binkname, true, true));   
 }
}
