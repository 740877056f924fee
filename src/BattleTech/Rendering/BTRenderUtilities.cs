/*
 * Colour helpers for the rendering code: KToRGB turns a temperature value into an RGB colour
 * through piecewise fitted curves, ColorComplement rotates hue by half a turn, and the private
 * matrix helpers move colours between linear RGB, XYZ, xy chromaticity and LMS. BalanceColor ties
 * them together by converting a colour to LMS, multiplying it by the per-channel gains from
 * GetWhiteBalance, and converting back to gamma-space RGB. GetWhiteBalance runs KToRGB's colour
 * through RGB, XYZ and xy, shifts the xy point by the slider, and rebuilds unit-luminance XYZ. It
 * then divides the static whitePointD65 LMS by the result, and that white point is the only state
 * the class keeps.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace BattleTech.Rendering
{
    public static class BTRenderUtilities
    {
        /// <summary>
        /// Base passed to Mathf.Log in abclnx, which makes that call a natural logarithm to float
        /// precision.
        /// </summary>
        public static float e => 2.7182817f;

        /// <summary>
        /// Evaluates a + b*x + c*ln(x), the curve shape every fitted branch of KToRGB uses; x must
        /// be positive for a finite result.
        /// </summary>
        private static float abclnx(float a, float b, float c, float x)
        {
            return a + b * x + c * Mathf.Log(x, e);
        }

        public static Color KToRGB(float temp)
        {
            // Works in hundreds, so the branch limits 20 and 66 mean temperatures of 2000 and
            // 6600. Worked example for 6600 (t = 66): red takes the pure branch, green takes the
            // upper fit with x = 16 (325.449 + 0.079*16 - 28.085*ln 16 ≈ 248.9), and blue is pure,
            // giving about (1, 0.976, 1).
            float t = temp / 100f;

            Color clr;
            clr = new Color();

            float red;
            if (t <= 66)
            {
                // Assume red is pure
                red = 255f;
            }
            else
            {
                red = abclnx(351.97690566805693f, 0.114206453784165f, -40.25366309332127f, t - 55f);
                // Clamping keeps each channel in 0..255, so the final division by 255 yields 0..1.
                red = Mathf.Clamp(red, 0f, 255f);
            }

            float green;
            if (t < 66)
            {
                green = abclnx(-155.25485562709179f, -0.44596950469579133f, 104.49216199393888f, t - 2f);
                green = Mathf.Clamp(green, 0f, 255f);
            }
            else
            {
                green = abclnx(325.4494125711974f, 0.07943456536662342f, -28.0852963507957f, t - 50f);
                green = Mathf.Clamp(green, 0f, 255f);
            }

            float blue;
            if (t >= 66)
            {
                blue = 255f;
            }
            else if (t <= 20)
            {
                // Blue is zero at t <= 20. The fitted branch runs only for 20 < t < 66, where its
                // log argument t - 10 stays between 10 and 56.
                blue = 0f;
            }
            else
            {
                blue = abclnx(-254.76935184120902f, 0.8274096064007395f, 115.67994401066147f, t - 10f);
                blue = Mathf.Clamp(blue, 0f, 255f);
            }
            clr.r = red / 255f;
            clr.g = green / 255f;
            clr.b = blue / 255f;
            clr.a = 1f;
            return clr;
        }

        public static Color ColorComplement(Color color)
        {
            // Hue is in 0..1, so adding 0.5 and keeping the fractional part rotates it half a
            // turn: 0.75 becomes 1.25 and then 0.25, while 0.5 becomes 1.0 and is mapped to 0.
            // Saturation and value pass through, so a grey (s = 0) comes back unchanged.
            Color.RGBToHSV(color, out var h, out var s, out var v);
            h += 0.5f;
            if (h == 1f)
            {
                h = 0f;
            }
            else
            {
                h -= Mathf.Floor(h);
            }
            return Color.HSVToRGB(h, s, v);
        }

        /// <summary>
        /// LMS of a fixed XYZ white, computed once at type initialisation through XYZToLMS;
        /// GetWhiteBalance uses it as the numerator of its gains.
        /// </summary>
        private static Vector3 whitePointD65 = XYZToLMS(new Vector3(0.9323f, 0.9654f, 1.0772f));

        private static float StandardIlluminantY(float x)
        {
            return 2.87f * x - 3f * x * x - 0.27509508f;
        }
        /// <summary>
        /// Builds unit-luminance XYZ from chromaticity (Y = 1, X = x/y, Z = (1-x-y)/y) and applies
        /// the same matrix as XYZToLMS; y = 0 divides by zero.
        /// </summary>
        private static Vector3 CIExyToLMS(float x, float y)
        {
            float Y = 1f;
            float X = Y * x / y;
            float Z = Y * (1f - x - y) / y;

            float L = 0.7328f * X + 0.4296f * Y - 0.1624f * Z;
            float M = -0.7036f * X + 1.6975f * Y + 0.0061f * Z;
            float S = 0.003f * X + 0.0136f * Y + 0.9834f * Z;

            return new Vector3(L, M, S);
        }
        private static Vector3 XYZToLMS(Vector3 xyz)
        {
            float X = xyz.x;
            float Y = xyz.y;
            float Z = xyz.z;

            float L = 0.7328f * X + 0.4296f * Y - 0.1624f * Z;
            float M = -0.7036f * X + 1.6975f * Y + 0.0061f * Z;
            float S = 0.003f * X + 0.0136f * Y + 0.9834f * Z;

            return new Vector3(L, M, S);
        }
        /// <summary>
        /// Applies the approximate inverse of the XYZToLMS matrix, with coefficients rounded to
        /// four places.
        /// </summary>
        private static Vector3 LMSToXYZ(Vector3 lms)
        {
            float L = lms.x;
            float M = lms.y;
            float S = lms.z;

            float X = 1.0961f * L - 0.2789f * M + 0.1827f * S;
            float Y = 0.4544f * L + 0.4735f * M + 0.0721f * S;
            float Z = -0.0096f * L - 0.0057f * M + 1.0153f * S;

            return new Vector3(X, Y, Z);
        }
        /// <summary>
        /// Reads Color.linear, so the input is treated as gamma-encoded; the Y row sums to 1, so
        /// white (1,1,1) maps to Y ≈ 1.
        /// </summary>
        private static Vector3 RGBToXYZ(Color color)
        {
            float R = color.linear.r;
            float G = color.linear.g;
            float B = color.linear.b;

            float X = 0.4124564f * R + 0.3575761f * G + 0.1804375f * B;
            float Y = 0.2126729f * R + 0.7151522f * G + 0.0721750f * B;
            float Z = 0.0193339f * R + 0.1191920f * G + 0.9503041f * B;

            return new Vector3(X, Y, Z);
        }
        /// <summary>
        /// Maps linear RGB straight to LMS; LMSToRGB holds the inverse of this matrix, so the pair
        /// round-trips a colour up to rounding.
        /// </summary>
        private static Vector3 RGBToLMS(Color color)
        {
            float R = color.linear.r;
            float G = color.linear.g;
            float B = color.linear.b;

            float L = 0.3904050f * R + 0.5499410f * G + 0.00892632f * B;
            float M = 0.0708416f * R + 0.9631720f * G + 0.00135775f * B;
            float S = 0.0231082f * R + 0.1280210f * G + 0.9362450f * B;

            return new Vector3(L, M, S);
        }
        private static Color LMSToRGB(Vector3 lms)
        {
            float L = lms.x;
            float M = lms.y;
            float S = lms.z;

            float R = 2.858470f * L - 1.628790f * M - 0.0248910f * S;
            float G = -0.210182f * L + 1.158200f * M + 0.000324281f * S;
            float B = -0.041812f * L - 0.118169f * M + 1.0686700f * S;

            // Re-encodes to gamma space; the three-argument Color constructor sets alpha to 1.
            return new Color(Mathf.LinearToGammaSpace(R), Mathf.LinearToGammaSpace(G), Mathf.LinearToGammaSpace(B));
        }
        private static Vector2 XYZtoXYChrome(Vector3 xyz)
        {
            float X = xyz.x;
            float Y = xyz.y;
            float Z = xyz.z;

            // Divides by X + Y + Z; for black input the sum is zero and both results are NaN.
            float x = X / (X + Y + Z);
            float y = Y / (X + Y + Z);

            return new Vector2(x, y);
        }
        private static Vector3 XYChromeToXYZ(Vector2 xy)
        {
            float x = xy.x;
            float y = xy.y;
            // Luminance is fixed at 1, so only chromaticity survives the trip through xy; y = 0
            // divides by zero.
            float Y = 1f;

            float X = Y * x / y;
            float Z = Y * (1f - x - y) / y;

            return new Vector3(X, Y, Z);
        }

        public static Vector3 GetWhiteBalance(float K, float T)
        {
            Vector2 WChromeHalf = new Vector2(0.5f, 0.5f);
            // T scales a shift of xy along (-0.5, +0.5): T = 1 gives slider 0.1 and a shift of
            // (-0.05, 0.05), lowering x and raising y, while T = 0 leaves the chromaticity of
            // KToRGB(K) as is.
            float slider = T * 0.1f;

            // Daylight illuminant D65, a colour temperature of approximately 6,504 kelvins.
            Vector3 WpD65 = new Vector3(0.949237f, 1.03542f, 1.08728f);
            WpD65 = whitePointD65;

            // Incident light (a colour temperature of light source) can be expressed in XYZ.
            Vector3 inXYZ = RGBToXYZ(KToRGB(K));

            // Convert a white point in XYZ to its chromaticity-based xy values.
            Vector2 xyC = XYZtoXYChrome(inXYZ);

            // Pre-calculate the white balance adjustment in xy.
            Vector2 bC = new Vector2(slider * -WChromeHalf.x, slider * WChromeHalf.y);

            // Apply the white balance to the white point's xy values.
            Vector2 normalC = xyC + bC;

            // Convert calculated xy values to an XYZ vector.
            Vector3 balancedXYZ = XYChromeToXYZ(normalC);

            // Each gain is white-point LMS divided by balanced LMS, so BalanceColor boosts a
            // channel that the balanced white under-represents.
            Vector3 whiteBalance = XYZToLMS(balancedXYZ);

            // Calculate the weighting multiplier.
            return new Vector3(WpD65.x / whiteBalance.x, WpD65.y / whiteBalance.y, WpD65.z / whiteBalance.z);

        }

        public static Color BalanceColor(Color color, float K, float T)
        {
            // Convert color to LMS (cone response) space.
            Vector3 lmsImage = RGBToLMS(color);

            // The whole chain, including KToRGB, is recomputed for every colour. The input alpha
            // is dropped because LMSToRGB returns an opaque colour.
            Vector3 lmsWB = GetWhiteBalance(K, T);

            // Color balance it.
            lmsImage.x *= lmsWB.x;
            lmsImage.y *= lmsWB.y;
            lmsImage.z *= lmsWB.z;

            // Convert back to RGB (gamma) space.
            color = LMSToRGB(lmsImage);
            return color;
        }
    }
}
