/*
 * Builds a random name from two words of the fixed list and a two-digit number, all drawn from one
 * shared generator.
 */
namespace BattleTech
{
    /// <summary>
    /// Makes up names for new items, military style, e.g. "Bravo Tango 42".
    /// </summary>
    public static class TextRandomizer
    {
        private static readonly string[] words =
        {
            "Alpha", "Bravo", "Charlie", "Delta", "Echo", "Foxtrot", "Golf", "Hotel", "India", "Juliet", "Kilo", "Lima", "Mike",
            "November", "Oscar", "Papa", "Quebec", "Romeo", "Sierra", "Tango", "Uniform", "Victor", "Whiskey", "Xray", "Yankee", "Zulu"
        };

        private static readonly System.Random random = new System.Random();

        public static string GetRandomMilName()
        {
            // System.Random is not safe for concurrent use, so every draw holds the lock on the
            // shared instance.
            lock (random)
            {
                // Each Next(words.Length) gives an index from 0 to 25, and Next(10, 100) gives 10
                // to 99, so the number always has two digits.
                return words[random.Next(words.Length)] + " " + words[random.Next(words.Length)] + " " + random.Next(10, 100);
            }
        }
    }
}
