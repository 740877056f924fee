/*
 * Turns this object's yaw with the main camera's aspect ratio, mapping 16:9 to startRotation and
 * 21:9 to endRotation.
 */
using UnityEngine;

namespace BattleTech;

public class CameraAnchorAR : MonoBehaviour {
    public float startRotation;
    public float endRotation = 20;

    float ar;
    Vector3 eulerAngles;
    Camera mainCamera;

    static float Remap(float value, float low1, float high1, float low2, float high2)
    {
        return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
    }

    void Update()
    {
        if(mainCamera == null)
        {
            mainCamera = Camera.main;
        }

        if (mainCamera == null)
        {
            return;
        }

        ar = mainCamera.pixelWidth / (float)mainCamera.pixelHeight;

        // Remap does not clamp, but Lerp does. An aspect of 2.0 gives (2.0-1.778)/0.556 = 0.4, so
        // yaw is 8° with the defaults 0 and 20. Anything narrower than 16:9 stays at
        // startRotation, and anything wider than 21:9 stays at endRotation.
        float top = Remap(ar, (16f/9f), (21f/9f), 0f, 1f);

        eulerAngles = transform.eulerAngles;
        eulerAngles.y = Mathf.Lerp(startRotation, endRotation, top);
        transform.eulerAngles = eulerAngles;
    }
}
