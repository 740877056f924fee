/*
 * Static UI helpers: sample a color along a gradient given as an array, set a Graphic's color when
 * one exists, and build a localized credit amount in millions.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public static class UIHelpers
    {
        public static Color getLerpedColorFromArray(Color[] colors, float lerp, bool useStairSteps, int numStairSteps)
        {
            if (colors.Length < 2)
            {
                Debug.LogError("Bad color array passed to getLerpedColorFromArray: " + colors);
                return Color.black;
            }

            if (useStairSteps)
            {
                // Snaps lerp down to a multiple of 1/numStairSteps; with 4 steps, 0.7 becomes
                // about 0.5.
                lerp -= lerp % (1.0f / numStairSteps);
            }

            float step = 1.0f / (colors.Length - 1);
            for (int i = 0; i < colors.Length - 1; i++)
            {
                float stepStart = (i) * step;
                float stepEnd = (i+1) * step;

                // With three colors step is 0.5, so lerp 0.7 blends colors[1] to colors[2] by 0.4;
                // a lerp above 1 returns the last color.
                if (lerp >= stepStart && lerp <= stepEnd)
                {
                    float lerpAmount = (lerp - stepStart) / step;

                    return Color.Lerp(colors[i], colors[i + 1], lerpAmount);
                }
            }

            return colors[colors.Length - 1];
        }

        public static void SetImageColor(Graphic image, Color color)
        {
            if (image != null)
            {
                image.color = color;
            }
        }

        public static Localize.Text GetMoneyString(int amount) {
            // Passes the cent sign and amount in millions, so 2,500,000 fills the N2 placeholder
            // with 2.5.
            return new Localize.Text("{0}{1:N2}m", '¢', (amount / 1000000f));
        }
    }
}
