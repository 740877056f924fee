/*
 * Holds a block of text and reads it back through a StringReader, either as a reader or as a list
 * of its lines.
 */
using System.Collections.Generic;
using System.IO;

namespace ZENVORIA.Text {
    public class SimpleText {
        public string rawText;

        public string Text => rawText;

        public SimpleText( ) {
        }

        public SimpleText( string text ) {
            this.rawText = text;
        }

        public StringReader GetStringReader( ) {
            return new StringReader(rawText);
        }

        /// <summary>
        /// Splits on \n, \r or \r\n without keeping them; an empty string yields an empty list.
        /// </summary>
        public List<string> GetAllLines( ) {
            var lines = new List<string>();
            var sr    = new StringReader(rawText);
            string line;
            while ( null != ( line = sr.ReadLine() ) ) {
                lines.Add(line);
            }

            return lines;
        }
    }
}
