/*
 * Orders paint swatches for sorting by comparing the paint layers of two swatch assets. CompareTo
 * ranks them by metallic value, then alpha, then a coarse hue bucket from ColorSnap, then
 * brightness, and finally the Unity instance ID, so two different swatches never compare equal.
 */
using UnityEngine;
using ZENVORIA.Collections;
using BattleTech.Data;
using System;

namespace BattleTech.Rendering.MechCustomization
{
    public class ColorSwatch : ScriptableObject, System.IComparable
    {
        public PaintLayer paintLayer;

        /// <summary>
        /// Older serialized data stored under "moodTags" still loads into this field.
        /// </summary>
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("moodTags")]
        public TagSet swatchTags = new TagSet(BattletechConstants.SwatchTags);

        /// <summary>
        /// Maps a 0–1 hue to one of six buckets. In degrees the bounds are 15, 40, 65, 160, 260 and
        /// 340, so a hue of 0.5 (180°) returns 0.4 and a hue of 0.97 (about 349°) wraps into the
        /// red bucket 0.
        /// </summary>
        private float ColorSnap(float hue)
        {
            //handles the few color buckets we allow
            //overlapping values is intentional since offsets/gamma would all slightly alter the actual result
            if (hue >= 0.9444444f || hue < 0.041666668f)
                return 0f;
            if (hue < 0.11111111f)
                return 0.1f;
            if (hue < 0.18055555f)
                return 0.2f;
            if (hue < 0.44444445f)
                return 0.3f;
            if (hue < 0.7222222f)
                return 0.4f;
            return 0.5f;
        }

        public int CompareTo(System.Object obj)
        {
            var swatch = obj as ColorSwatch;

            float h1, s1, v1;
            Color.RGBToHSV(paintLayer.paintColor, out h1, out s1, out v1);

            float h2, s2, v2;
            Color.RGBToHSV(swatch.paintLayer.paintColor, out h2, out s2, out v2);

            float m1 = paintLayer.paintMetallic;
            float m2 = swatch.paintLayer.paintMetallic;

            float a1 = paintLayer.paintColor.a;
            float a2 = swatch.paintLayer.paintColor.a;

            h1 = ColorSnap(h1);
            h2 = ColorSnap(h2);

            // Near-grey or dark colors get hue 2, which is above every bucket ColorSnap returns,
            // so they sort after all colored swatches with the same metallic and alpha.
            if (s1 < 0.05f || v1 < 0.25)
            {
                h1 = 2f;
                s1 = 0f;
            }

            if (s2 < 0.05f || v2 < 0.25)
            {
                h2 = 2f;
                s2 = 0f;
            }

            // The lower metallic value sorts first, and a tie falls through to the next key.
            if (m2 < m1)
                return 1;
            if (m2 > m1)
                return -1;

            if (a2 < a1)
                return 1;
            if (a2 > a1)
                return -1;

            if (h2 < h1)
                return 1;
            if (h2 > h1)
                return -1;

            // Brightness runs the other way from the other keys, so the brighter swatch sorts
            // first.
            if (v2 < v1)
                return -1;

            if (v2 > v1)
                return 1;

            // Instance IDs break any remaining tie.
            var id1 = GetInstanceID();
            var id2 = swatch.GetInstanceID();

            if (id2 < id1)
                return 1;
            if (id2 > id1)
                return -1;

            return 0;
        }
    }
}
