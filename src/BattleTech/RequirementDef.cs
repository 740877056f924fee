/*
 * Holds one requirement: a scope, tags that must be present, tags that must be absent, and numeric
 * comparisons, all saved with the game. HasRequirement decides whether any of the three
 * collections is set. Validate builds on it and on each ComparisonDef.Validate, and
 * ReportValidation repeats the same checks to explain a failure. MakeCopy and Copy both copy
 * through the copy constructor. ToEditorSummaryString writes an indented, readable summary for the
 * event editor.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Collections;

namespace BattleTech
{
    [Serializable]
    [SerializableContract("RequirementDef")]
    public class RequirementDef : IValidator, BattleTech.Common.ICopyable<RequirementDef>
    {

        [SerializableMember(SerializationTarget.SaveGame)]
        public EventScope Scope;
        /// <summary>
        /// Tags that must be present; starts as an empty set.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public TagSet RequirementTags = new TagSet();


        /// <summary>
        /// Tags that must be absent; starts as an empty set.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public TagSet ExclusionTags = new TagSet();


        /// <summary>
        /// Every comparison must validate for the requirement to validate.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<ComparisonDef> RequirementComparisons = new List<ComparisonDef>();



        public RequirementDef()
        {
            // no-op
        }

        /// <summary>
        /// A null source leaves the field defaults: the default Scope, empty tag sets and an empty
        /// comparison list.
        /// </summary>
        public RequirementDef(RequirementDef def)
        {
            if (def == null)
            {
                return;
            }

            this.Scope = def.Scope;
            this.RequirementTags = new ZENVORIA.Collections.TagSet(def.RequirementTags);
            this.ExclusionTags = new ZENVORIA.Collections.TagSet(def.ExclusionTags);
            this.RequirementComparisons = Utilities.CopyUtils.CopyListByReference(def.RequirementComparisons);
        }

        public static RequirementDef MakeCopy(RequirementDef origianlRequirement)
        {
            return new RequirementDef(origianlRequirement);
        }

        // Returns true if this requirement has some values set
        public bool HasRequirement()
        {
            bool hasRequirement = false;
            // Checks stop at the first non-empty collection; a fresh RequirementDef() has none and
            // returns false.
            if (this.RequirementTags.Count > 0)
            {
                hasRequirement = true;
            }
            else if (this.ExclusionTags.Count > 0)
            {
                hasRequirement = true;
            }
            else if (this.RequirementComparisons != null && this.RequirementComparisons.Count > 0)
            {
                hasRequirement = true;
            }

            return hasRequirement;
        }

        public bool Validate()
        {
            // An empty requirement is invalid even though it has no failing comparisons.
            if (!HasRequirement())
            {
                return false;
            }
            if (this.RequirementComparisons != null)
            {
                foreach (ComparisonDef def in this.RequirementComparisons)
                {
                    if (!def.Validate())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public string ReportValidation(string prefix = "", string tabs = "") 
        {
            if (Validate())
            {
                return "";
            }

            System.Text.StringBuilder validationReport = new System.Text.StringBuilder();

            if (!HasRequirement())
            {
                validationReport.AppendLine(string.Format("{0}{1} Requirement Definition contains no requirements", tabs, prefix));
            }

            int comparisonNum = 0;
            // comparisonNum counts every comparison, valid or not, so the reported index matches
            // its position in the list; each nested report gains one extra tab.
            foreach (ComparisonDef def in this.RequirementComparisons)
            {
                if (!def.Validate())
                {
                    validationReport.AppendLine(def.ReportValidation(prefix + "[Comparison: " + comparisonNum + "]", tabs + '\t'));
                }
                comparisonNum++;
            }

            return validationReport.ToString();
        }

        public RequirementDef Copy()
        {
            return MakeCopy(this);
        }

        /// <summary>
        /// Writes a header line naming Requirement or AdditionalRequirement with the scope, then
        /// one line, indented one level deeper, for each non-empty collection.
        /// </summary>
        public void ToEditorSummaryString(System.Text.StringBuilder editorSummary, int indentLevel, bool isAdditionalRequirement = false)
        {
            string indent = SimGameEventDef.GetIndentionText(indentLevel);
            string contentIndent = SimGameEventDef.GetIndentionText(indentLevel + 1);

            editorSummary.AppendFormat(SimGameEventDef.GetFieldLine(indent, isAdditionalRequirement ? "AdditionalRequirement" : "Requirement", this.Scope));


            if (this.RequirementTags.Count > 0)
            {
                editorSummary.AppendFormat(SimGameEventDef.GetFieldLine(contentIndent,  "Tags", this.RequirementTags));
            }


            if (this.ExclusionTags.Count > 0)
            {
                editorSummary.AppendFormat(SimGameEventDef.GetFieldLine(contentIndent, "NoTags", this.ExclusionTags));
            }


            if (this.RequirementComparisons.Count > 0)
            {
                // Comparisons are joined with ", " using ComparisonDef.ToString, e.g. "x >= 3, y
                // == 0".
                string comparisonsString = string.Empty;
                bool firstTime = true;
                foreach (ComparisonDef comparison in this.RequirementComparisons)
                {
                    if (firstTime)
                    {
                        comparisonsString += comparison.ToString();
                        firstTime = false;
                    }
                    else
                    {
                        comparisonsString += ", " + comparison.ToString();
                    }
                }
                editorSummary.AppendFormat(SimGameEventDef.GetFieldLine(contentIndent, "Comparisons", comparisonsString));
            }
        }
    }
}
