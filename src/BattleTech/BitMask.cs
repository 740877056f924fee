namespace BattleTech
{
    /// <summary>
    /// A set of flags kept as the bits of one int; bit 0 is the lowest.
    /// </summary>
    public class BitMask
    {
        public int maskValue;

        public BitMask(int maskValue)
        {
            this.maskValue = maskValue;
        }

        public bool HasBit(int index)
        {
            return (maskValue & (1 << index)) != 0;
        }

        public void SetBit(int index, bool value)
        {
            if (value)
            {
                maskValue |= 1 << index;
            }
            else
            {
                maskValue &= ~(1 << index);
            }
        }

        public void FlipBit(int index)
        {
            maskValue ^= 1 << index;
        }

        /// <summary>
        /// True when every bit set in the mask is set here too.
        /// </summary>
        public bool MatchMask(int mask)
        {
            return (maskValue & mask) == mask;
        }
    }
}
