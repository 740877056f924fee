/*
 * Fills the after-action header labels from the contract and sim state that Init stores. When the
 * contract has an Override, the header shows a fixed report title, the contract name and the
 * contract type string. Otherwise it shows victory or failure, and the map and mood names looked
 * up in the metadata database. Both paths show the combat round count. Init must run before
 * FillInData, because both stored references are read without null checks.
 */
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using UnityEngine;

namespace BattleTech.UI
{
    public class AAR_MissionResultsHeader : MonoBehaviour
    {
        [SerializeField] LocalizableText ResultsText;
        [SerializeField] LocalizableText TimeText;
        [SerializeField] LocalizableText TurnsText;
        [SerializeField] LocalizableText ContractNameText;
        [SerializeField] LocalizableText PlanetNameText;

        private Contract theContract;
        private SimGameState simState;

        public void Init(Contract contract, SimGameState theSimState)
        {
            theContract = contract;
            simState = theSimState;
        }

        public void FillInData()
        {
            
            // An Override selects the contract path. A null Override is treated as a skirmish,
            // where the result text comes from TheMissionResult.
            if(theContract.Override != null)
            {
            ResultsText.SetText("Mission Report");
            ContractNameText.SetText(theContract.Name);

            string contactSubstring = theContract.GetContractTypeString(simState);
           


            PlanetNameText.SetText(contactSubstring);
            TurnsText.SetText("{0}", theContract.TotalCombatRounds);
            }
            else
            {

                // Any result other than Victory shows the failure text.
                if (theContract.TheMissionResult == MissionResult.Victory)
                {
                     ResultsText.SetText("Mission Complete");
                }
                else
                {
                     ResultsText.SetText("Mission Failure");
                }

                FillInSkirmishMapAndMood();

                TurnsText.SetText("{0}", theContract.TotalCombatRounds);

            }

        }

        public void FillInSkirmishMapAndMood()
        {
                MetadataDatabase mdd = MetadataDatabase.Instance;
                Map_MDD mapData = MapsAndEncounters_MDDExtensions.GetMapByPath(mdd, theContract.mapPath, false);
                // When the map or mood lookup returns null, the matching label keeps whatever text
                // it already had.
                if (mapData != null)
                {
                    ContractNameText.SetText(mapData.FriendlyName);

                }
                Mood_MDD moodData = MapsAndEncounters_MDDExtensions.GetMood(mdd, theContract.mapMood);
                if (moodData != null)
                {
                    PlanetNameText.SetText(moodData.FriendlyName);
                }

        }

    }
}
