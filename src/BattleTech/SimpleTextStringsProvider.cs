/*
 * Pairs translated strings with keys by line position. The constructor reads a bundled resource in
 * which line N holds the key for index N. Each culture file is then read so that its line N
 * becomes the translation for that same key. The two files must therefore keep the same line
 * order.
 */
using ZENVORIA.Text;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BattleTech
{
    public class SimpleTextStringsProvider : StringsProviderBase<SimpleText>
    {
        private Dictionary<int, string> keyIndex = new Dictionary<int, string>();

        public SimpleTextStringsProvider()
        {
            StringReader stringReader = new StringReader(Resources.Load<TextAsset>("Localization/strings").text);

            // Blank lines still advance the index, so key and translation lines stay aligned. With
            // key lines "A", "" and "B", A gets index 0, B gets index 2, and index 1 has no key.
            int index = 0;
            string text = stringReader.ReadLine();
            while (text != null)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    keyIndex.Add(index, text);
                }

                index++;
                text = stringReader.ReadLine();
            }

            resourceType = BattleTechResourceType.SimpleText;
            resourceFileExtName = "TXT";
            resourceFileExt = ".txt";
        }

        public override void LoadCultureFromReader(SimpleText text)
        {
            // Replaces the strings of any previously loaded culture instead of merging with them.
            activeStrings = new Dictionary<string, string>();
            StringReader stringReader = text.GetStringReader();

            int index = 0;
            string translation = stringReader.ReadLine();
            while (translation != null)
            {
                if (!string.IsNullOrEmpty(translation))
                {
                    // Post-processing can turn a non-empty line into an empty value, and such a
                    // value is then skipped.
                    translation = CSVHelper.PostProcessValue(translation);
                    if (!string.IsNullOrEmpty(translation))
                    {
                        // A non-empty translation on a line with no stored key, such as a blank
                        // key line or past the end of the list, is skipped.
                        string key;
                        // If the same key appears on two lines, the first translation found is
                        // kept and later ones are ignored.
                        if (keyIndex.TryGetValue(index, out key) && !activeStrings.ContainsKey(key))
                        {
                            activeStrings.Add(key, translation);
                        }
                    }
                }

                index++;
                translation = stringReader.ReadLine();
            }
        }

        protected override SimpleText GetReader(string path)
        {
            return new SimpleText(File.ReadAllText(path));
        }
    }
}
