using System;

namespace ZENVORIA.Math
{
    /// <summary>
    /// A small seeded xorshift (32-bit) generator: the same seed always gives the same sequence,
    /// so networked games can replay it. Next(min, max) excludes max, as System.Random does.
    /// </summary>
    public class XorShiftRandom
    {
        private uint state;

        public XorShiftRandom() : this(Environment.TickCount)
        {
        }

        /// <summary>
        /// Xorshift never leaves the zero state, so seed 0 starts from a fixed nonzero state.
        /// </summary>
        public XorShiftRandom(int seed)
        {
            state = seed == 0 ? 0x9E3779B9u : (uint)seed;
        }

        public uint NextUInt()
        {
            state ^= state << 13;
            state ^= state >> 17;
            state ^= state << 5;
            return state;
        }

        public int Next(int min, int max)
        {
            if (min > max)
            {
                throw new ArgumentException("minValue must be less than maxValue");
            }
            long range = (long)max - min;
            return range == 0 ? min : (int)(min + NextUInt() % range);
        }

        /// <summary>
        /// In [0, 1), from the top 24 bits.
        /// </summary>
        public float NextFloat()
        {
            return (NextUInt() >> 8) * (1f / 16777216f);
        }
    }
}
