/*
 * Stores one paint layer's colour, smoothness and metallic values behind read-only properties. The
 * parameterless constructor sets a white, slightly smooth, non-metallic paint, and SetPaint
 * overwrites all three values together.
 */
using UnityEngine;

namespace BattleTech.Rendering.MechCustomization
{
    [System.Serializable]
    public class PaintLayer
    {
        [SerializeField]
        private Color _paintColor;
        /// <summary>
        /// Range limits only the inspector slider to 0–1; the constructor and SetPaint store
        /// whatever value they receive, unclamped.
        /// </summary>
        [SerializeField, Range(0.0f, 1f)]
        private float _paintSmoothness;
        [SerializeField, Range(0.0f, 1f)]
        private float _paintMetallic;

        public Color paintColor
        {
            get
            {
                return _paintColor;
            }
        }

        public float paintSmoothness
        {
            get
            {
                return _paintSmoothness;
            }
        }
       
        public float paintMetallic
        {
            get
            {
                return _paintMetallic;
            }
        }

        public PaintLayer()
        {
            _paintColor = Color.white;
            _paintSmoothness = 0.25f;
            _paintMetallic = 0.0f;
        }

        public PaintLayer(Color color, float smoothness, float metallic)
        {
            _paintColor = color;
            _paintSmoothness = smoothness;
            _paintMetallic = metallic;
        }

        /// <summary>
        /// Values outside 0–1 are kept as given, for example SetPaint(Color.red, 1.5f, -1f) stores
        /// 1.5 and −1.
        /// </summary>
        public void  SetPaint(Color color, float smoothness, float metallic)
        {
            _paintColor = color;
            _paintSmoothness = smoothness;
            _paintMetallic = metallic;
        }
    }
}
