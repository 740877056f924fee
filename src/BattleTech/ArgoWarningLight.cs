/*
 * Pulses a warning light and a mesh's emission and colour while a warning is active, then fades
 * them out. StartWarning runs WarningLoop, which ramps its strength in over about ten frames and
 * pulses it on a sine wave. StopWarning swaps the loop for WarningStop, a half-second fade from
 * the current intensity. StopWarningImmediate cuts straight to black. The intensity field carries
 * the current brightness from the loop into the fade.
 */
using System.Collections;
using UnityEngine;

namespace BattleTech;

public class ArgoWarningLight : MonoBehaviour
{
    public Light warningLight;
    public MeshRenderer warningRenderer;

    /// <summary>
    /// One block is shared by every instance and created in the first OnEnable. Each writer sets
    /// both colours just before applying them, so one light's values do not leak into another's
    /// renderer.
    /// </summary>
    private static MaterialPropertyBlock mpb;

    private static readonly float lightVal = 0.5f;
    private static readonly Color warningColor = new Color(1, 84f / 255f, 0);

    private float intensity = 0f;
    private float activation = 0f;

    private IEnumerator activeCoroutine;

    private void OnEnable()
    {
        if(activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
            activeCoroutine = null;
        }

        if(mpb == null)
        {
            mpb = new MaterialPropertyBlock();
        }
    }

    private void OnDisable()
    {
        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
            activeCoroutine = null;
        }
    }

    public void StartWarning()
    {
        if(activeCoroutine != null)
            StopCoroutine(activeCoroutine);

        activeCoroutine = WarningLoop();
        StartCoroutine(activeCoroutine);
    }

    /// <summary>
    /// Fades out only if a coroutine is stored; with none running there is nothing to fade and the
    /// call does nothing.
    /// </summary>
    public void StopWarning()
    {
        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
            activeCoroutine = WarningStop();
            StartCoroutine(activeCoroutine);
        }
    }

    public void StopWarningImmediate()
    {
        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
        }

        intensity = 0f;

        mpb.SetColor("_EmissionColor", new Color(intensity * 2f, intensity * 2f, intensity * 2f, 1f));
        mpb.SetColor("_Color", Color.black);
        warningLight.intensity = intensity * lightVal;

        warningRenderer.SetPropertyBlock(mpb);
    }

    /// <summary>
    /// The activation factor rises by 0.1 per frame and caps at 1, so a warning swells in over
    /// about ten frames. At full activation and sine peak, intensity 1 gives emission 2, full
    /// warning colour and light 0.5.
    /// </summary>
    private IEnumerator WarningLoop()
    {
        activation = 0f;
        while (true)
        {
            intensity = Mathf.Sin(Time.time * 5f) * 0.5f + 0.5f;
            intensity = intensity * activation;

            mpb.SetColor("_EmissionColor", new Color(intensity * 2f, intensity * 2f, intensity * 2f, 1f));
            mpb.SetColor("_Color", Color.Lerp(Color.black, warningColor, intensity));

            warningLight.intensity = intensity * lightVal;

            warningRenderer.SetPropertyBlock(mpb);

            if (activation < 1f)
                activation = Mathf.Clamp01(activation + 0.1f);

            yield return null;
        }
    }

    /// <summary>
    /// Eases intensity from wherever the pulse stopped down to 0 over 0.5 s. The surface colour
    /// goes from the warning colour to black over the same time, because Color.Lerp clamps
    /// normTime.
    /// </summary>
    private IEnumerator WarningStop()
    {
        float startTime = Time.time, endTime = startTime + 0.5f;
        float startValue = intensity;

        while(Time.time < endTime)
        {
            float normTime = (Time.time - startTime) / (0.5f);
            intensity = Mathf.Max(0f, Mathf.SmoothStep(startValue, 0, Mathf.Clamp01(normTime)));

            mpb.SetColor("_EmissionColor", new Color(intensity * 2f, intensity * 2f, intensity * 2f, 1f));
            mpb.SetColor("_Color", Color.Lerp(warningColor, Color.black, normTime));

            warningLight.intensity = intensity * lightVal;

            warningRenderer.SetPropertyBlock(mpb);

            yield return null;
        }

        activeCoroutine = null;
    }
}
