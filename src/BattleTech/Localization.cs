/*
 * Maps a fixed set of message keys to literal strings passed through Localize.Strings.T, and
 * returns any key it does not list unchanged.
 */
using UnityEngine;
using ZENVORIA;
using BattleTech.Data;

namespace BattleTech {
    public class Localization {

        /// <summary>
        /// Each check compares the whole key, so the order of the checks does not matter. For
        /// example, LocalizeKey("MSG_0030") returns T("she") and LocalizeKey("MSG_9999") returns
        /// "MSG_9999". A null key matches nothing and comes back as null.
        /// </summary>
        public static string LocalizeKey(string localizationKey) {
            if (localizationKey == "MSG_0000") {
                return Localize.Strings.T("foo");
            }
            if (localizationKey == "MSG_0001") {
                return Localize.Strings.T("bar");
            }
            if (localizationKey == "MSG_0002") {
                return Localize.Strings.T("baz");
            }
            if (localizationKey == "MSG_0003") {
                return Localize.Strings.T("bleem");
            }
            if (localizationKey == "MSG_0004") {
                return Localize.Strings.T("buffalo");
            }
            // Pronoun keys: 0029 to 0031 and 0035 give lowercase forms, and 0032 to 0034 and 0036
            // give the same words capitalized.
            if (localizationKey == "MSG_0029") {
                return Localize.Strings.T("he");
            }
            if (localizationKey == "MSG_0030") {
                return Localize.Strings.T("she");
            }
            if (localizationKey == "MSG_0031") {
                return Localize.Strings.T("they");
            }
            if (localizationKey == "MSG_0035") {
                return Localize.Strings.T("it");
            }
            if (localizationKey == "MSG_0032") {
                return Localize.Strings.T("He");
            }
            if (localizationKey == "MSG_0033") {
                return Localize.Strings.T("She");
            }
            if (localizationKey == "MSG_0034") {
                return Localize.Strings.T("They");
            }
            if (localizationKey == "MSG_0036") {
                return Localize.Strings.T("It");
            }
            // These templates carry placeholders such as {TGT_MW.Subj} and gender selectors
            // listing one option each for None, NonBinary and Default, for the interpolator to
            // fill.
            if (localizationKey == "MSG_007316") {
                return Localize.Strings.T("{L*TGT_MW.Callsign} sights in on the target. Once {TGT_MW.Subj} {TGT_MW.Gender?None:are|NonBinary:are|Default:is} satisfied, {TGT_MW.Subj} {TGT_MW.Gender?None:fire|NonBinary:fire|Default:fires} the PPC, and the beer can is obliterated.");
            }
            if (localizationKey == "MSG_007317") {
                return Localize.Strings.T("{ TGT_MW.SUBJ_C} { TGT_MW.Gender? None:FFF | NonBinary:are | Default:is} awake and talkative.");
            }

            return localizationKey;
        }
    }
}
