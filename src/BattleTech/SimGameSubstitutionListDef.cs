/*
 * Holds the list of named substitution constants read from JSON and looks them up by name,
 * ignoring case and surrounding brackets.
 */
using ZENVORIA.Util;
using System.Collections.Generic;

namespace BattleTech
{
    public class SimGameSubstitutionListDef : IJsonTemplated
    {
        /// <summary>
        /// Lookups return the first entry with a matching name, so with duplicate names the
        /// earliest entry wins.
        /// </summary>
        public List<SimGameSubstitution> simGameSubstitutionList = new List<SimGameSubstitution>();

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameSubstitutionListDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameSubstitutionListDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<SimGameSubstitutionListDef>(new SimGameSubstitutionListDef());
        }

        public bool HasConstant(string constant)
        {
            // Uses the same bracket-stripping and case-insensitive matching as GetConstant.
            if (GetConstant(constant) != null)
            {
                return true;
            }

            return false;
        }

        public SimGameSubstitution GetConstant(string constant)
        {
            // At most one leading "[" and one trailing "]" are removed, each on its own, so
            // "[Funds]", "Funds]" and "Funds" all search for "Funds". Inner spaces are kept. A
            // null argument, or an entry with a null name, throws.
            if (constant.StartsWith("["))
            {
                constant = constant.Substring(1);
            }

            if (constant.EndsWith("]"))
            {
                constant = constant.Substring(0, constant.Length - 1);
            }
            return this.simGameSubstitutionList.Find(x => x.name.Equals(constant, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
