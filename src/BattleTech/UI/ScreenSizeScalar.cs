/*
 * Scales this object once, at Start, so its Image's sprite covers the main UI camera's visible
 * area. The orthographic height comes from twice the camera's size, and the width from that height
 * times the screen's aspect ratio.
 */
namespace BattleTech.UI
{
    using BattleTech;
    using UnityEngine;
    using UnityEngine.UI;

    public class ScreenSizeScalar : MonoBehaviour
    {
        private void Start()
        {
            Image component = base.GetComponent<Image>();
            if (component == null)
            {
                Debug.LogError("Image not found", this);
            }
            else
            {
                float worldHeight = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.MainUICamera.orthographicSize * 2f;
                // Example: orthographicSize 5 on a 1920×1080 screen gives a height of 10 and a
                // width of about 17.78. A 100×50 sprite then gets a scale of about 0.178 by 0.2.
                float worldWidth = (worldHeight / Screen.height) * Screen.width;
                Debug.Log(component.sprite.rect.ToString());
                base.transform.localScale = new Vector3(worldWidth / component.sprite.rect.width, worldHeight / component.sprite.rect.height, 1f);
            }
        }
    }
}
