/*
 * Shows a frames-per-second figure, recomputed every quarter second as frames divided by elapsed
 * time; subtracting the interval instead of zeroing dt carries leftover time forward.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

public class DebugHUDFPSCounter : MonoBehaviour
{
    public LocalizableText textFPS;

    private const string display = "{0}";
    private int frameCount = 0;
    private float dt = 0f;
    private int fps = 0;
    private float updateRate = 4f;

    void Update()
    {
        frameCount++;
        dt += Time.deltaTime;
        if (dt > 1.0 / updateRate)
        {
            fps = (int)(frameCount / dt);
            frameCount = 0;
            dt -= 1.0f / updateRate;
        }

        textFPS.SetText(string.Format(display, fps));
    }
}
