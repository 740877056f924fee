/*
 * Holds strings split from one block of text and hands them out by index or at random. Load must
 * run first, because Length and ToList read the array without a null check.
 */
using System;
using System.Collections.Generic;

namespace BattleTech
{
    public class SimGameStringList
    {
        private NetworkRandom random = new NetworkRandom();

        public string ID;

        private string[] list;

        public SimGameStringList()
        {
        }

        public int Length
        {
            get
            {
                return this.list.Length;
            }
        }

        public string Get(int idx)
        {
            if (this.list == null)
            {
                return null;
            }
            // An out-of-range index returns null instead of throwing.
            if (idx < 0 || idx >= this.list.Length)
            {
                return null;
            }
            return this.list[idx];
        }

        public string GetRandom()
        {
            if (this.list == null)
            {
                return null;
            }
            return this.list[this.random.Int(0, this.list.Length)];
        }

        public void Load(string contents)
        {
            // Splitting on each character means "a\r\nb" gives three entries, "a", "" and "b", so
            // empty strings can be stored.
            this.list = contents.Split(new char[] { '\n', '\r' });
            // The seed is the current millisecond (0 to 999), so loads at different moments
            // usually pick differently.
            this.random.seed = DateTime.Now.Millisecond;
        }

        public List<string> ToList()
        {
            // The new List copies the array, so changes to it leave this list unchanged.
            return new List<string>(this.list);
        }
    }
}
