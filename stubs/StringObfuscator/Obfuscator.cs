// Stand-in for the string-hiding library (namespace StringObfuscator): only the members that src calls.
// The values it hides stay hidden: nothing is decoded. Both calls hand their input back unchanged; no cipher is applied or undone.
namespace StringObfuscator
{
    public static class Obfuscator
    {
        public static string EncryptString(string value, string key, string salt) { return value; }

        public static string DecryptString(string value, string key, string salt) { return value; }
    }
}
