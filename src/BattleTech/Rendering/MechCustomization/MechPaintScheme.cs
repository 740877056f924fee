/*
 * Describes a mech paint job as a pattern texture plus three colour swatches, one per paint layer.
 * The swatch getters fill any unset layer by loading a default swatch from Resources and caching
 * it in the field. Callers can replace everything at once with SetPaintScheme, or change only the
 * pattern with SetPatternTexture.
 */
using UnityEngine;

namespace BattleTech.Rendering.MechCustomization
{
    [System.Serializable]
    public class MechPaintScheme
    {
        [SerializeField]
        private Texture2D _paintSchemeTex;

        [SerializeField]
        private ColorSwatch _paintLayer0;

        [SerializeField]
        private ColorSwatch _paintLayer1;

        [SerializeField]
        private ColorSwatch _paintLayer2;

        public Texture2D paintSchemeTex
        {
            // Unlike the swatch getters, this one has no fallback and can return null.
            get
            {
                return _paintSchemeTex;
            }
        }

        public ColorSwatch paintLayer0
        {
            get
            {
                // Resources.Load returns null when no asset exists at the path, and the "as" cast
                // gives null for another type, so this getter can still return null and will retry
                // the load on each call.
                if (_paintLayer0 == null)
                {
                    _paintLayer0 = Resources.Load("Swatches/Default0", typeof(ColorSwatch)) as ColorSwatch;
                }
                return _paintLayer0;
            }
        }

        public ColorSwatch paintLayer1
        {
            get
            {
                if (_paintLayer1 == null)
                {
                    _paintLayer1 = Resources.Load("Swatches/Default1", typeof(ColorSwatch)) as ColorSwatch;
                }
                return _paintLayer1;
            }
        }

        public ColorSwatch paintLayer2
        {
            get
            {
                if (_paintLayer2 == null)
                {
                    _paintLayer2 = Resources.Load("Swatches/Default2", typeof(ColorSwatch)) as ColorSwatch;
                }
                return _paintLayer2;
            }
        }

        public MechPaintScheme(Texture2D tex, ColorSwatch layer0, ColorSwatch layer1, ColorSwatch layer2)
        {
            _paintSchemeTex = tex;
            _paintLayer0 = layer0;
            _paintLayer1 = layer1;
            _paintLayer2 = layer2;
        }

        /// <summary>
        /// Passing null for a swatch is allowed: the matching getter then loads that layer's
        /// default on its next read.
        /// </summary>
        public void SetPaintScheme(Texture2D tex, ColorSwatch layer0, ColorSwatch layer1, ColorSwatch layer2)
        {
            _paintSchemeTex = tex;
            _paintLayer0 = layer0;
            _paintLayer1 = layer1;
            _paintLayer2 = layer2;
        }

        /// <summary>
        /// Only the pattern changes; the three swatches, including any cached defaults, stay as
        /// they are.
        /// </summary>
        public void SetPatternTexture(Texture2D tex)
        {
            _paintSchemeTex = tex;
        }
    }
}
