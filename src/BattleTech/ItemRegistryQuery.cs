using System;
using ZENVORIA.Collections;
using System.Collections.Generic;

namespace BattleTech
{
    // Query API for ItemRegistry
    // main access point should be ItemRegistry.AllWithTypeAndTags. 
    // More direct construction of ItemRegistryQuery should also be possible.
	public class ItemRegistryQuery
	{
        public TaggedObjectType Type;
        public List<string> PositiveTags;
        public List<string> NegativeTags;
        public ItemRegistry Registry;

        /// <summary>
        /// Starts with no tags, so Search on a fresh query returns every registered item of the
        /// type.
        /// </summary>
        public ItemRegistryQuery(ItemRegistry registry, TaggedObjectType type)
        {
            this.Registry = registry;
            this.Type = type;
            this.PositiveTags = new List<string>();
            this.NegativeTags = new List<string>();
        }

        // Tags can support matches with wildcards, but they're simple and anchored
        // Supported tags that should match everything: "*", "asdf*", "*fdsa", "*ff*"
        // Support tags that shouldn't match anything: "asdf", "*f*asdf*", "f?f"
        // Matches to specific parts of the tag can be specified with special characters:
        //      ? is any char
        //      # is any number
        public bool IsSupportedWildcardPattern(string s)
        {
            // Only one leading and one trailing '*' are stripped. Any '*' that remains is a
            // wildcard in the middle, which is rejected. "*" and "**" both reduce to the empty
            // string and pass.
            string tag = s;
            if (tag.StartsWith("*")) { tag = tag.Substring(1); }
            if (tag.EndsWith("*")) { tag = tag.Substring(0, tag.Length - 1); }
            if (tag.Contains("*")) { return false; }
            return true;
        }

        // matches by comparing character for character, special cases here include # (matches numbers) and ? (matches any character)
        // pattern should be short so the recursion isn't a big deal.
        private bool anchoredMatch(string pattern, string target, bool allowExtraTerminalCharacters)
        {
            // if no extra characters are allowed, and target is longer
            if (!allowExtraTerminalCharacters && target.Length > pattern.Length) return false;

            // don't support match if the target is smaller that the pattern
            if (target.Length < pattern.Length) return false;

            // The length checks above mean the lengths must be equal unless extra characters are
            // allowed, in which case the target may only be longer. '?' accepts any character. '#'
            // accepts a digit, and otherwise falls through to the plain comparison, so only a
            // literal '#' matches. Example: "a#" matches "a7" but not "ab".
            for (int i = 0; i < pattern.Length; i++)
            {
                char patternChar = pattern[i];
                char targetChar = target[i];

                // special # and ? behavior
                if (patternChar == '?') continue;
                if (patternChar == '#')
                {
                    if (targetChar >= '0' && targetChar <= '9') continue;
                }

                // else match
                if (patternChar != targetChar) return false;
            }

            return true; // if we've survived the lifetime, return true.
        }

        // main string matching algorithm - loop through the string and shoot anchored strings at it
        public bool StringMatch(string pattern, string target)
        {
            // A pattern with an inner '*' is logged and never matches.
            if (!IsSupportedWildcardPattern(pattern))
            {
                UnityEngine.Debug.LogError("Pattern is too complicated:" + pattern);
                return false;
            }

            string tag = pattern;

            bool tagLeftWildcard = false;
            bool tagRightWildcard = false;

            if (tag.StartsWith("*"))
            {
                tag = tag.Substring(1);
                tagLeftWildcard = true;
            }
            if (tag.EndsWith("*"))
            {
                tag = tag.Substring(0, tag.Length - 1);
                tagRightWildcard = true;
            }

            // if we're left anchored, just make sure that we can match vs the target 
            // extraTerminalCharacters option controls whether remaining characters count for a match.
            if (tagLeftWildcard)
            {
                // allow the target to float along the pattern
                // slightly inefficient way to loop haveing to build substrings. 
                // Takes advantage of the fact that we've already checked for wildcard regex compatability
                // and efficiency doesn't matter that much.
                for (int i = 0; i <= (target.Length - tag.Length); i++)
                {
                    // Each offset tries the pattern as a prefix of the remaining target. Without a
                    // right wildcard only the last offset can succeed, since the lengths must then
                    // be equal. Example: "*ff*" on "xffy" fails at offset 0 and matches at 1. A
                    // target shorter than the pattern never enters the loop, and a bare "*"
                    // matches any target, even an empty one.
                    string slidingTarget = target.Substring(i);

                    if (anchoredMatch(tag, slidingTarget, tagRightWildcard))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // With no left wildcard the pattern anchors at the start. A right wildcard allows
                // a longer target; otherwise the match must be exact.
                return anchoredMatch(tag, target, tagRightWildcard);
            }
        }

        // true if every pattern has a match to some target in tags
        private bool findAllMatches(List<string> patterns, TagSet tags)
        {
            // An empty pattern list returns true, so a query without positive tags accepts every
            // item.
            bool matchedAll = true;

            // for each pattern, find a target match
            for (int i = 0; i < patterns.Count; i++)
            {
                string pattern = patterns[i];

                // for this pattern, find a target match
                bool foundTargetMatch = false;
                for (int j = 0; j < tags.Count; j++)
                {
                    string target = tags[j];
                    if (this.StringMatch(pattern, target))
                    {
                        foundTargetMatch = true;
                        break;
                    }
                }

                // if this pattern wasn't found, it's a failure
                if (foundTargetMatch == false)
                {
                    matchedAll = false;
                    break;
                }
            }

            return matchedAll;
        }

        // true if any pattern has a match to any target in tags
        private bool findAnyMatches(List<string> patterns, TagSet tags)
        {
            // for each pattern, find a target match
            for (int i = 0; i < patterns.Count; i++)
            {
                string pattern = patterns[i];

                // for this pattern, find a target match
                for (int j = 0; j < tags.Count; j++)
                {
                    string target = tags[j];
                    if (this.StringMatch(pattern, target))
                    {
                        return true;
                    }
                }
            }

            // An empty pattern list returns false, so a query without negative tags excludes
            // nothing.
            return false;
        }

        // query syntax sugar
        public ItemRegistryQuery WithTag(string tag)
        {
            // Works on a copy, so the original query is unchanged and can be branched into several
            // queries.
            ItemRegistryQuery copy = this.Copy();
            copy.PositiveTags.Add(tag);
            return copy;
        }

        // query syntax sugar
        public ItemRegistryQuery WithTags(TagSet tags)
        {
            ItemRegistryQuery copy = this.Copy();
            // Every tag in the set becomes a required pattern, wildcards included.
            copy.PositiveTags.AddRange(tags);
            return copy;
        }

        // query syntax sugar
        public ItemRegistryQuery WithoutTag(string tag)
        {
            ItemRegistryQuery copy = this.Copy();
            copy.NegativeTags.Add(tag);
            return copy;
        }

        // perform query and grab guids out of the final object list
        public List<string> SearchForGUIDs()
        {
            List<string> items = new List<string>();

            List<ITaggedItem> ITaggedItems = this.Search();
            for (int i = 0; i < ITaggedItems.Count; i++)
            {
                ITaggedItem taggedItem = ITaggedItems[i];
                items.Add(taggedItem.GUID);
            }

            return items;
        }

        // perform query and grab items out of the final object list
        public List<ITaggedItem> Search()
        {
            List<ITaggedItem> items = new List<ITaggedItem>();

            // Results keep the registration order of the registry's type list.
            List<ITaggedItem> ITaggedItems = this.Registry.GetObjectsOfType(this.Type);
            for (int i = 0; i < ITaggedItems.Count; i++)
            {
                ITaggedItem taggedItem = ITaggedItems[i];

                bool foundAll = this.findAllMatches(this.PositiveTags, taggedItem.EncounterTags);
                bool foundAny = this.findAnyMatches(this.NegativeTags, taggedItem.EncounterTags);

                if (foundAll == true && foundAny == false)
                {
                    items.Add(taggedItem);
                }
            }

            return items;
        }

        // deepcopy a query - supports query building syntax construction (WithTag(), etc)
        private ItemRegistryQuery Copy()
        {
            // The registry is shared and only the tag lists are new, so edits to a copy never
            // reach the source.
            ItemRegistryQuery copy = new ItemRegistryQuery(this.Registry, this.Type);
            copy.PositiveTags = new List<string>(this.PositiveTags);
            copy.NegativeTags = new List<string>(this.NegativeTags);
            return copy;
        }
	}
}
