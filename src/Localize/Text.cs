/*
 * Builds a display string as an ordered list of parts that ToString replays into one
 * StringBuilder. AppendPart adds translated or formatted text, AppendTextPart nests another Text,
 * and ReplacePart rewrites everything built before it. Because replay follows insertion order,
 * Append("Hi NAME") then Replace("NAME", "Bob") gives "Hi Bob", while a NAME appended after the
 * Replace stays. Translation happens at render time, and only in play mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Localize
{
    [Serializable]
    public class Text {

        public List<Part> m_parts = new List<Part>();

        /// <summary>
        /// Blank and Empty are single shared instances, so appending to either changes it for every
        /// holder; readonly fixes only the reference.
        /// </summary>
        public static Text Blank = new Text();

        public static readonly Text Empty = new Text();

        public Text() {
        }

        public Text(string text, params object[] args) {
            Append(text, args);
        }

        // Makes a copy
        public Text(Text copy)
        {
            // Copies the part references, so the new Text shares its Part objects with the source.
            foreach (Part part in copy.m_parts)
            {
                this.Add(part);
            }
        }

        public virtual void Append(string text, params object[] args)
        {
            m_parts.Add(new AppendPart(text, args));
        }

        public virtual void AppendLine(string text, params object[] args)
        {
            Append(text, args);
            Append("\n");
        }

        protected virtual void Add(Part part)
        {
            m_parts.Add(part);
        }
        public void Add(Text text)
        {
            // The nested Text is held by reference and rendered at ToString time, so later changes
            // to it show up here.
            m_parts.Add(new AppendTextPart(text));
        }
        public virtual void AppendLine(Text text)
        {
            Add(text);
            Append("\n");
        }

        public virtual void Replace(string text, string replacement)
        {
            // The string is wrapped in a new Text, so the replacement itself is translated when
            // rendering localizes.
            m_parts.Add(new ReplacePart(text, new Text(replacement)));
        }

        public virtual void Replace(string text, Text replacement)
        {
            m_parts.Add(new ReplacePart(text, replacement));
        }

        public override string ToString()
        {
            return this.ToString(true);
        }

        public virtual string ToString(bool localize = true)
        {
            var resultBuilder = new System.Text.StringBuilder();

            foreach (var part in m_parts)
            {
                // Outside play mode localize is forced off, so the raw text is used.
                part.IntegrateWith(resultBuilder, localize && Application.isPlaying);
            }

            return resultBuilder.ToString();
        }

        public static bool IsNullOrEmpty(Text text)
        {
            if (text == null || text.m_parts == null || text.m_parts.Count == 0)
                return true;

            for (int i = 0; i < text.m_parts.Count; ++i)
            {
                if (text.m_parts[i] == null)
                    continue;

                // Parts that report empty are skipped. The first non-empty part triggers a full
                // localized render, and that render's emptiness decides the result: a Text holding
                // only a ReplacePart counts as non-empty per part, yet renders "".
                if (!text.m_parts[i].IsNullOrEmpty())
                {
                    return String.IsNullOrEmpty(text.ToString(true));
                }
            }

            return true;
        }

        // Each part is a bit of text or value to insert, along with possible format string invariants
        [Serializable]
        public class Part
        {
            public string text;
            public object[] args;

            public virtual void IntegrateWith(System.Text.StringBuilder resultBuilder, bool localize)
            {
            }

            public virtual bool IsNullOrEmpty()
            {
                return true;
            }
        }

        [Serializable]
        public class AppendPart : Text.Part
        {
            public AppendPart(string text, object[] args)
            {
                this.text = text;
                this.args = args;
            }

            public override void IntegrateWith(System.Text.StringBuilder resultBuilder, bool localize)
            {
                try
                {
                    // With no args the text is not passed to string.Format, so braces stay
                    // literal.
                    if (args.Length == 0)
                    {
                        resultBuilder.Append(localize ? Strings.T(text) : text);
                    }
                    else
                    {
                        resultBuilder.Append(localize ? Strings.T(text, args) : string.Format(text, args));
                    }
                }
                catch (System.FormatException fe)
                {
                    // On a format error the part contributes nothing, and rendering continues with
                    // the next part.
                    Debug.LogError("FormatException caught trying to parse '" + text + "', # args: " + args.Length);
                    Debug.LogError(fe);
                    if (text.Contains("{"))
                        Debug.LogWarning("You should probably be using Localize.InterpolatedText for this.");
                }
            }

            public override bool IsNullOrEmpty()
            {
                return text == null || text == "";
            }
        }

        [Serializable]
        public class AppendTextPart : Text.Part
        {

            public Text text;

            public AppendTextPart(Text text)
            {
                this.text = text;
            }

            public override void IntegrateWith(System.Text.StringBuilder resultBuilder, bool localize)
            {
                resultBuilder.Append(text.ToString(localize));
            }

            public override bool IsNullOrEmpty()
            {
                return Localize.Text.IsNullOrEmpty(text);
            }
        }

        [Serializable]
        public class ReplacePart : Text.Part
        {
            public string textToReplace;

            public Text replacement
            {
                get
                {
                    // The replacement lives in args[0], so it is stored with the Part's args; a
                    // non-Text value there reads as null.
                    if (args == null)
                    {
                        return null;
                    }
                    return args[0] as Text;
                }

                set
                {
                    if (args == null)
                    {
                        args = new object[1];
                    }
                    args[0] = value;
                }
            }

            public ReplacePart(string textToReplace, Text replacement)
            {
                this.textToReplace = textToReplace;
                if (replacement != null)
                {
                    this.replacement = replacement;
                }
                else
                {
                    // A null replacement becomes an empty Text, so each match is deleted rather
                    // than left in place.
                    this.replacement = new Text();
                }
            }

            public override void IntegrateWith(System.Text.StringBuilder resultBuilder, bool localize)
            {
                string testString = replacement.ToString(localize);
                // Replaces every occurrence in the whole builder so far, including text from
                // earlier parts; a null or empty textToReplace makes StringBuilder.Replace throw.
                resultBuilder.Replace(textToReplace, testString);
            }

            public override bool IsNullOrEmpty()
            {
                // Counts as non-empty whenever a target string is set, even though the part adds
                // no text of its own.
                return textToReplace == null;
            }
        }
    }
}
