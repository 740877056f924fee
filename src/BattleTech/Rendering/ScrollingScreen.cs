/*
 * Drives a scrolling screen material by writing its aspect ratio, brightness, colour, scroll
 * offset, bias and static-noise settings into the renderer's property block. While the object is
 * being rendered, OnWillRenderObject moves the offset forward in steps of varying size, at random
 * intervals scaled by speed. Each step re-sends every value through SetProperties, which merges
 * them into the renderer's existing block.
 */
using UnityEngine;

namespace BattleTech.Rendering {

    [ExecuteInEditMode]
	public class ScrollingScreen : MonoBehaviour {
        private static class Uniforms
        {
            internal static int _AspectRatio = Shader.PropertyToID("_AspectRatio");
            internal static int _Emissive = Shader.PropertyToID("_Emissive");
            internal static int _Color = Shader.PropertyToID("_Color");
            internal static int _Offset = Shader.PropertyToID("_Offset");
            internal static int _Bias = Shader.PropertyToID("_Bias");
            internal static int _StaticProps = Shader.PropertyToID("_StaticProps");

        }
    /// <summary>
    /// Base step size. Each step multiplies it by a random factor from 0.8 to 1.2, so 0.05 gives
    /// steps between 0.04 and 0.06.
    /// </summary>
    public float scrollAmount = 0.05f;
    public float brightness = 2;
    public float speed = 1;
    public Color color = Color.white;
    [Range(0, 10)]
    public float bias = 0;
    [Range(0, 1)]
    public float staticAmount = 0;
    [Range(0, 1)]
    public float staticIntensity = 0;
        [Range(0, 1024)]
        public int staticX = 256;
        [Range(0, 1024)]
        public int staticY = 256;

        public bool scrolling = true;

        MaterialPropertyBlock mpb;
    Renderer _thisRenderer;
    float offset;
    float lastTime;
    float randomTime;

    Renderer thisRenderer {
    get {
      if (_thisRenderer == null) {
        _thisRenderer = gameObject.GetComponent<Renderer> ();
      }
      return _thisRenderer;
    }
  }

  void OnEnable () {
      SetProperties ();
      // With both timers at zero, the first rendered frame after Time.time passes zero takes a
      // step straight away.
      lastTime = 0f;
      randomTime = 0f;
      offset = 0f;
  }

  void OnWillRenderObject () {
    if (!scrolling) {
      return;
    }

    // The wait before the next step is 0.05 to 0.5 seconds times speed, so a larger speed means
    // slower scrolling.
    if (lastTime + randomTime < Time.time) {
      randomTime = Random.Range (.05f, .5f) * speed;
      lastTime = Time.time;
      offset += scrollAmount * Random.Range (.8f, 1.2f);

      SetProperties ();
    }
  }

        void SetProperties()
    {
            if(mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }
            // The current block is read first, so values other code set on this renderer survive
            // the rewrite.
            thisRenderer.GetPropertyBlock(mpb);
      // Uses world scale, so an object scaled 4 by 3 sends 1.333.
      float aspect = transform.lossyScale.x / transform.lossyScale.y;
            mpb.SetFloat(Uniforms._AspectRatio, aspect);
            mpb.SetFloat(Uniforms._Emissive, brightness);
            mpb.SetColor(Uniforms._Color, color);
            mpb.SetFloat(Uniforms._Offset, offset);
            mpb.SetFloat(Uniforms._Bias, bias);
            // x and y are the static grid size, z is the amount and w the intensity.
            mpb.SetVector(Uniforms._StaticProps, new Vector4(staticX, staticY, staticAmount, staticIntensity));
            thisRenderer.SetPropertyBlock(mpb);
    }

    void OnValidate()
    {
      // Inspector edits in the editor are pushed to the renderer straight away.
      SetProperties();
    }

    void OnDisable()
        {
            // The block is cleared and re-applied, which removes this component's values from the
            // renderer.
            mpb.Clear();
            thisRenderer.SetPropertyBlock(mpb);
        }

    void OnDestroy()
        {
            mpb = null;
        }
    }
}
