/*
 * Drives a ship engine effect made of particle cores, a spread particle system, point lights, a
 * fill light and flares, switching it on or off either at once or with a one-second fade.
 * StartEngine and StopEngine first stop whatever coroutine is stored in activeCoroutine, then
 * either set final values directly or start ToggleEngine. When a fade toward full power finishes,
 * ToggleEngine starts FlickerEngine itself and stores it in activeCoroutine. A later start or stop
 * call can therefore halt the flicker through that same field. A fade toward zero ends by
 * disabling emission and the lights.
 */
using System.Collections;
using BattleTech.Rendering;
using UnityEngine;

namespace BattleTech;

public class ArgoMainEngine : MonoBehaviour {
    #region Engine On/Off

    public ParticleSystem[] engineCores;
    public ParticleSystem engineSpread;
    public Light[] engineLights;
    public Light engineFillLight;
    public BTFlare[] engineFlares;

    /// <summary>
    /// Peak values for a fully running engine; the fade multiplies each by a 0–1 level, so at level
    /// 1 the lights sit at 2, the fill light at 2 and the flares at 1.
    /// </summary>
    private static readonly float engineLight = 2f;
    private static readonly float fillLight = 2f;
    private static readonly float engineFlare = 1f;

    /// <summary>
    /// Holds the single coroutine currently writing to the lights, whether fade or flicker. Every
    /// start or stop halts it first so that two coroutines never fight over the same intensities.
    /// </summary>
    private IEnumerator activeCoroutine;

    /// <summary>
    /// Particle emission is toggled rather than the particle objects, so already emitted particles
    /// live out their lifetime, while lights are switched by activating or deactivating their
    /// GameObjects. Flares are not touched here and are only dimmed through their intensity.
    /// </summary>
    private void SetComponentsActive(bool state)
    {
        foreach (ParticleSystem core in engineCores)
        {
            var coreEmission = core.emission;
            coreEmission.enabled = state;
        }

        var spreadEmission = engineSpread.emission;
        spreadEmission.enabled = state;

        foreach (Light light in engineLights)
        {
            light.gameObject.SetActive(state);
        }

        engineFillLight.gameObject.SetActive(state);
    }

    public void StartEngine(bool immediate)
    {
        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
            activeCoroutine = null;
        }

        // Components are enabled before either branch, so a fade-in has visible emitters and
        // lights to brighten from black.
        SetComponentsActive(true);

        if (!immediate)
        {
            // Unity will not start a coroutine on an inactive object. When the object is hidden,
            // no fade runs and the lights keep whatever intensity they already had.
            if (gameObject.activeInHierarchy)
            {
                activeCoroutine = ToggleEngine(0f, 1f);
                StartCoroutine(activeCoroutine);
            }
        }
        else
        {
            foreach (ParticleSystem core in engineCores)
            {
                var coreMain = core.main;
                coreMain.startColor = Color.white;
            }

            var spreadMain = engineSpread.main;
            spreadMain.startColor = Color.white;

            foreach (Light light in engineLights)
            {
                light.intensity = engineLight;
            }

            engineFillLight.intensity = fillLight;

            foreach (BTFlare flare in engineFlares)
            {
                flare.intensity = engineFlare;
            }

            // Once everything is snapped to full brightness, the per-frame flicker becomes the
            // active coroutine.
            activeCoroutine = FlickerEngine();
            StartCoroutine(activeCoroutine);
        }
    }

    public void StopEngine(bool immediate)
    {
        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
            activeCoroutine = null;
        }

        if (!immediate)
        {
            if (gameObject.activeInHierarchy)
            {
                activeCoroutine = ToggleEngine(1f, 0f);
                StartCoroutine(activeCoroutine);
            }
        }
        else
        {
            foreach (ParticleSystem core in engineCores)
            {
                var coreMain = core.main;
                coreMain.startColor = Color.black;
            }

            var spreadMain = engineSpread.main;
            spreadMain.startColor = Color.black;

            foreach (Light light in engineLights)
            {
                light.intensity = 0f;
            }

            foreach (BTFlare flare in engineFlares)
            {
                flare.intensity = 0f;
            }

            engineFillLight.intensity = 0f;

            // The fade-out path disables components only when ToggleEngine finishes; this
            // immediate path zeroes everything and disables them at once.
            SetComponentsActive(false);
        }
    }

    /// <summary>
    /// Runs every frame until stopped. Each light samples Perlin noise at its own row i/Length, so
    /// the lights waver out of step. Noise 0.5 gives Lerp(0.5,1,0.5)=0.75, times 2 = intensity 1.5.
    /// Flares and particle colours stay as they were.
    /// </summary>
    private IEnumerator FlickerEngine()
    {
        while (true)
        {
            for (int i = 0; i < engineLights.Length; i++)
            {
                float noise = Mathf.PerlinNoise(Time.time * 5f, i / (float)engineLights.Length);
                engineLights[i].intensity = Mathf.Lerp(0.5f, 1f, noise) * engineLight;
            }

            float fillNoise = Mathf.PerlinNoise(Time.time * 5f + 0.5f, 0f);
            engineFillLight.intensity = Mathf.Lerp(0.5f, 1f, fillNoise) * engineLight;

            yield return null;
        }
    }

    /// <summary>
    /// Fades from level start to level end over one second using SmoothStep, scaling every light,
    /// flare and particle start colour by the same level. Halfway through (normTime 0.5) the level
    /// is 0.5, so the lights are at 1, the flares at 0.5 and the particles mid grey.
    /// </summary>
    private IEnumerator ToggleEngine(float start, float end)
    {
        float startTime = Time.time, endTime = startTime + 1f;
        var spreadMain = engineSpread.main;

        while (Time.time < endTime)
        {
            float normTime = (Time.time - startTime) / (1f);

            // Mathf.Max keeps the level from going negative, and Clamp01 stops a late frame with
            // normTime above 1 from overshooting.
            float lightValue = Mathf.Max(0f, Mathf.SmoothStep(start, end, Mathf.Clamp01(normTime)));

            foreach (Light light in engineLights)
            {
                light.intensity = lightValue * engineLight;
            }

            engineFillLight.intensity = lightValue * fillLight;

            foreach (BTFlare flare in engineFlares)
            {
                flare.intensity = lightValue * engineFlare;
            }

            var coreColor = Color.Lerp(Color.black, Color.white, lightValue);

            foreach (ParticleSystem core in engineCores)
            {
                var coreMain = core.main;
                coreMain.startColor = coreColor;
            }

            spreadMain.startColor = coreColor;

            yield return null;
        }
        //Apply things
        foreach (Light light in engineLights)
        {
            light.intensity = engineLight * end;
        }

        engineFillLight.intensity = fillLight * end;

        foreach(BTFlare flare in engineFlares)
        {
            flare.intensity = engineFlare * end;
        }

        foreach (ParticleSystem core in engineCores)
        {
            var coreMain = core.main;
            coreMain.startColor = new Color(end, end, end);
        }

        spreadMain.startColor = new Color(end, end, end);

        // An end level above 0.5 counts as "on" and hands over to the flicker. Otherwise the
        // engine is dark, so its components are disabled and no coroutine remains stored.
        if (end > 0.5f)
        {
            activeCoroutine = FlickerEngine();
            StartCoroutine(activeCoroutine);
        }
        else
        {
            SetComponentsActive(false);
            activeCoroutine = null;
        }
    }
    #endregion
}
