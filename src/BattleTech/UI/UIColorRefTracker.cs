/*
 * Keeps a UI Graphic's color in step with a named entry of the palette held by the UI manager, and
 * can switch an Image to a shared swatch material and sprite for heraldry. Start, SetUIColor and
 * OverrideWithColor each write colorRef.color and then call RefreshUIColors, which copies that
 * color onto the Graphic on the same GameObject. Named entries are resolved through the
 * UIManager's UIColorRefs.GetUIColor, but Custom is never looked up, so it keeps whatever color
 * colorRef already holds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Harmony;
using ZENVORIA;
using ZENVORIA.Collections;

namespace BattleTech.UI
{
    public class UIColorRefTracker : MonoBehaviour, IUIRefreshable
    {
        private Graphic trackedGraphic;
        protected Sprite normalSprite;
        private Sprite metallicSprite;
        private Sprite colorSprite;
        private Image imageComponent;

        private Image backgroundComponent;

        private bool isColorSwatch = false;

        [SerializeField]
        public UIColorRef colorRef;

        /// <summary>
        /// Created on first use and shared by every tracker, so all heraldry swatches use one
        /// material instance.
        /// </summary>
        private static Material _colorSwatchMaterial;
        private static Material ColorSwatchMaterial
        {
            get
            {
                if (_colorSwatchMaterial == null) _colorSwatchMaterial = new Material( Shader.Find( "UI/BT-ColorSwatch" ) );
                return _colorSwatchMaterial;
            }
        }

        private void Start()
        {
            // Without a UIManager the component stays uninitialised: imageComponent remains null,
            // so SetMetallic does nothing, while RefreshUIColors still finds the Graphic on
            // demand.
            if (!LazySingletonBehavior<UIManager>.HasInstance)
            {
                return;
            }

            this.imageComponent = GetComponent<Image>();
            if(imageComponent != null)
            {
                this.normalSprite = imageComponent.sprite;
            }

            this.trackedGraphic = GetComponent<Graphic>();

            if (colorRef.UIColor != UIColor.Custom && LazySingletonBehavior<UIManager>.Instance != null)
            {
                colorRef.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(colorRef.UIColor);
                RefreshUIColors();
            }
        }

        public void SetUIColor(UIColor newColor)
        {
            // Selecting the entry already chosen does nothing, so a color set by OverrideWithColor
            // survives a repeat call with the same UIColor.
            if (colorRef.UIColor != newColor)
            {
                colorRef.UIColor = newColor;

                // Switching to Custom changes only the enum value; the current color stays on
                // screen until something else refreshes it.
                if (colorRef.UIColor != UIColor.Custom && LazySingletonBehavior<UIManager>.Instance != null)
                {
                    colorRef.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(colorRef.UIColor);
                    RefreshUIColors();
                }
            }
        }

        public void OverrideWithColor(Color newColor)
        {
            colorRef.color = newColor;
            RefreshUIColors();
        }

        public void SetMetallic(float metallic, float alpha, TagSet tags)
        {
            if (this.imageComponent == null)
            {
                return;
            }

            if( !tags.Contains("heraldry"))
            {
                return;
            }

            if (this.isColorSwatch != true)
            {
                this.isColorSwatch = true;
                this.imageComponent.material = ColorSwatchMaterial;
            }

            if (metallicSprite == null)
            {
                metallicSprite = Resources.Load<Sprite>( "Sprites/Backgrounds/uixTxrBckg_metallicSquare");
            }

            if (colorSprite == null)
            {
                colorSprite = Resources.Load<Sprite>( "Sprites/Backgrounds/uixTxrBckg_colorSquare");
            }

            // 0.5 itself counts as non-metallic: 0.5 shows the color sprite and 0.51 the metallic
            // one.
            if (metallic <= 0.5f)
            {
                imageComponent.sprite = colorSprite;
            }

            if (metallic > 0.5f)
            {
                imageComponent.sprite = metallicSprite;
            }
        }

        public void RefreshUIColors()
        {
            // Looked up lazily because Start may have returned before assigning it.
            if (trackedGraphic == null)
            {
                trackedGraphic = GetComponent<Graphic>();
            }
            if (trackedGraphic != null)
            {
                trackedGraphic.color = colorRef.color;
            }
        }
    }
}
