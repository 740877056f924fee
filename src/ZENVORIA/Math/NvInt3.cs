/*
 * Keeps a 3D position as three ints counting thousandths of a unit, so addition, subtraction and
 * equality act on the raw ints and stay exact. Only the float constructor, the Vector3 conversions
 * and scaling by a float round.
 */
using UnityEngine;

namespace ZENVORIA.Math
{
    /// <summary>
    /// A position in fixed point: each coordinate is kept as an int in thousandths of a unit, so
    /// sums and comparisons are exact.
    /// </summary>
    [System.Serializable]
    public struct NvInt3
    {
        public const int Precision = 1000;
        public const float FloatPrecision = 1000f;
        public const float PrecisionFactor = 0.001f;

        public int x;
        public int y;
        public int z;

        public NvInt3(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public NvInt3(float x, float y, float z)
        {
            // Scales by 1000 and rounds to the nearest int, so 1.25f becomes 1250; values beyond
            // about ±2,147,483 units do not fit an int.
            this.x = Mathf.RoundToInt(x * FloatPrecision);
            this.y = Mathf.RoundToInt(y * FloatPrecision);
            this.z = Mathf.RoundToInt(z * FloatPrecision);
        }

        public static explicit operator Vector3(NvInt3 value)
        {
            return new Vector3(value.x * PrecisionFactor, value.y * PrecisionFactor, value.z * PrecisionFactor);
        }

        public static explicit operator NvInt3(Vector3 value)
        {
            return new NvInt3(value.x, value.y, value.z);
        }

        public static NvInt3 operator +(NvInt3 a, NvInt3 b)
        {
            // In the default unchecked context, raw sums past the int range wrap around.
            return new NvInt3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static NvInt3 operator -(NvInt3 a, NvInt3 b)
        {
            return new NvInt3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static NvInt3 operator *(NvInt3 a, float factor)
        {
            // Multiplies in double and rounds half to even: raw 1001 times 0.5 is 500.5, which
            // becomes 500.
            return new NvInt3((int)System.Math.Round(a.x * (double)factor), (int)System.Math.Round(a.y * (double)factor), (int)System.Math.Round(a.z * (double)factor));
        }

        public static bool operator ==(NvInt3 a, NvInt3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(NvInt3 a, NvInt3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is NvInt3 && this == (NvInt3)obj;
        }

        public override int GetHashCode()
        {
            // Mixes the three raw ints with fixed multipliers, so equal values always hash alike.
            return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);
        }

        public override string ToString()
        {
            return ((Vector3)this).ToString();
        }
    }
}
