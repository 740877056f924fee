/*
 * Applies an assigned swatch's paint color, smoothness and metallic values to a renderer through a
 * property block, reapplying on enable, on inspector edits and in SetSwatch.
 */
using UnityEngine;

namespace BattleTech.Rendering.MechCustomization
{
  public class ColorSwatchVisualizer : MonoBehaviour
  {
    public Renderer swatchRenderer;

    /// <summary>
    /// Shared by every instance and created on first use; each update sets all three properties
    /// before applying it.
    /// </summary>
    static MaterialPropertyBlock mpb = null;

    public ColorSwatch swatch;

    void UpdateMPB()
    {
      if (swatchRenderer == null)
      {
        return;
      }

      if (swatch == null)
      {
        return;
      }

      if (mpb == null)
      {
        mpb = new MaterialPropertyBlock();
      }
      
      mpb.SetColor("_Color", swatch.paintLayer.paintColor);
      mpb.SetFloat("_Smoothness", swatch.paintLayer.paintSmoothness);
      mpb.SetFloat("_Metallic", swatch.paintLayer.paintMetallic);

      swatchRenderer.SetPropertyBlock(mpb);
    }

    public void SetSwatch(ColorSwatch newSwatch)
    {
      swatch = newSwatch;

      UpdateMPB();
    }

    void OnEnable()
    {
      UpdateMPB();
    }

    void OnValidate()
    {
      UpdateMPB();
    }
  }
}
