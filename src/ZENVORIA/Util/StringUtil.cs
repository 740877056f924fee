using System;

namespace ZENVORIA.Util
{
    public static class StringUtil
    {
	    public static string Before(this string input, string occurrence)
	    {
		    // If occurrence is absent, the whole input is returned; "key=val".Before("=") gives
		    // "key". IndexOf with a string argument compares using the current culture.
		    int index = input.IndexOf(occurrence);
		    if (index == -1) // not found
		    {
			    return input;
		    }
		    return input.Substring(0, index);
	    }
	    
	    public static string After(this string input, string delimiter)
	    {
		    // The whole input is also returned when the delimiter is absent. The result starts just
		    // past the match, so "key=val".After("=") gives "val".
		    int index = input.IndexOf(delimiter);
		    if (index == -1) // not found
		    {
			    return input;
		    }
		    return input.Substring(index + delimiter.Length, input.Length - (index + delimiter.Length));
	    }

	    /// <summary>
	    /// Faster than String.Substring == comparisons
	    /// https://stackoverflow.com/questions/1189144/c-sharp-string-performance-substring-vs-char-by-char
	    /// </summary>
	    public static bool Compare(this string s1, int start, string s2, int start2, int length)
	    {
		    // Each range is clipped at its string's end, and differing clipped lengths give false
		    // without comparing characters. "hello".Compare(1, "ell", 0, 3) is true.
		    int s1length = System.Math.Min(start + length, s1.Length) - start;
		    int s2length = System.Math.Min(start2 + length, s2.Length) - start2;
		    if (s1length != s2length)
		    {
			    return false;
		    }

		    for (int i = 0; i < s1length; i++)
		    {
			    if (s1[start + i] != s2[start2 + i])
			    {
				    return false;
			    }
		    }
		    return true;
	    }
    }
}
