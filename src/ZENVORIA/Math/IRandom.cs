using System;

namespace ZENVORIA.Math
{
    /// <summary>
    /// Represents an already initialised RNG.
    /// 
    /// You can get an instance of this from System.Random by calling
    /// DotnetRandomAdapter.AdaptInstance(new System.Random()), or use an existing instance
    /// with:
    /// IRandom r = new DotnetRandomAdapter(someSystemRandomInstance);
    /// </summary>
    public interface IRandom
    {
        int Next();
        /// <summary>
        /// System.Random.Next(min, max) excludes max, so a wrapper over it must pass max + 1. For
        /// example, Next(1, 6) then covers 1 through 6.
        /// </summary>
        int Next(int min, int max);    // Inclusive both ends.
        float NextFloat();  // 0 - 1 exclusive
        void NextBytes(byte[] buffer);
    }
}
