/*
 * Provides two string and stream helpers: copying one stream into another, and parsing text such
 * as "(1, 2, 3)" into a Vector3. The copy uses a 16 KB buffer, and the parser walks the string
 * with successive IndexOf calls, each field starting just past the previous delimiter.
 */
using System.IO;
using UnityEngine;
using ZENVORIA.Extensions;

namespace ZENVORIA.Extensions {

    public static class StreamExtensions {
        public static void CopyTo(this Stream input, Stream output) {
            byte[] buf = new byte[16384];
            int count;
            // Only the count actually read is written each pass, so a short read never copies
            // stale buffer bytes; the loop ends when Read returns 0.
            while ((count = input.Read(buf, 0, buf.Length)) > 0) {
                output.Write(buf, 0, count);
            }
        }
    }

    public static class Vector3Extensions {
        /// <summary>
        /// For example, with "(1.5, 2, 3)" the start is 1 and the first comma is at 4, giving
        /// "1.5"; the next comma at 7 gives " 2", and ')' at 10 gives " 3".
        /// </summary>
        public static bool TryParse(this string s, out Vector3 v) {
            int startIndex;
            int count;

            startIndex = s.IndexOf('(');
            if (startIndex < 0) {
                startIndex = 0;
            } else {
                ++startIndex; // step past the '('
            }

            // On a false return, v keeps zero or any components already parsed.
            v = Vector3.zero;

            count = s.IndexOf(',');
            if (count < 0) {
                return false;
            }

            if (!float.TryParse(s.Substring(startIndex, count - startIndex), out v.x)) {
                return false;
            }

            startIndex = count + 1;
            count = s.IndexOf(',', startIndex);
            if (count < 0) {
                return false;
            }

            if (!float.TryParse(s.Substring(startIndex, count - startIndex), out v.y)) {
                return false;
            }
            
            startIndex = count + 1;
            count = s.IndexOf(')', startIndex);
            if (count < 0) {
                // Without a closing ')', z runs to the end of the string.
                count = s.Length;
            }

            if (!float.TryParse(s.Substring(startIndex, count - startIndex), out v.z)) {
                return false;
            }

            return true;
        }
    }

}
