/*
 * Builds and shows a text report about the current combat map and contract, and can copy that text
 * to the clipboard. UpdateStamp finds the scene's EncounterLayerParent and mood controller, writes
 * labeled lines for map, mood, contract ID, type and difficulty, then the selected units of three
 * teams. It stores the result in contractData before putting it in the text widget. Init and
 * ToggleDisplayed rebuild the report, and CopyContractInfo copies the last built text.
 */
using System;
using System.Text;
using BattleTech.Framework;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    public class CombatDebugContractInfo : MonoBehaviour
    {
        public LocalizableText ContractInfoText;

        /// <summary>
        /// The last report built, kept so CopyContractInfo copies the same text that is shown; it
        /// is null until UpdateStamp first runs.
        /// </summary>
        private string contractData;

        private void UpdateStamp()
        {
            int indent = 0;
            StringBuilder debugStringBuilder = new StringBuilder();
            var encounterLayerParent = FindObjectOfType<EncounterLayerParent>();
            // Without an encounter layer parent, the report has only this error line.
            if (encounterLayerParent == null)
            {
                ContractOverride.AppendLabeledLine(debugStringBuilder, "ERROR", "No EncounterLayerParent found", indent);
            }
            else
            {
                ContractOverride.AppendLabeledLine(debugStringBuilder, "Map", MapMetaDataExporter.GetMapName(), indent);
                var moodController = FindObjectOfType<Rendering.Mood.MoodController>();
                if (moodController != null)
                {
                    ContractOverride.AppendLabeledLine(debugStringBuilder, "Mood", moodController.CurrentMood.uniqueFriendlyName, indent);
                }
                else
                {
                    ContractOverride.AppendLabeledLine(debugStringBuilder, "Mood", "NO MOOD CONTROLLER FOUND", indent);
                }

                // Blank lines split the report into map, contract and per-team sections.
                debugStringBuilder.AppendLine();
                var co = encounterLayerParent.contractOverride;
                if (co != null)
                {
                    ContractOverride.AppendLabeledLine(debugStringBuilder, "ContractOverride", co.ID, indent);
                    ContractOverride.AppendLabeledLine(debugStringBuilder, "Contract Type", co.ContractTypeValue.Name, indent);
                    ContractOverride.AppendLine(debugStringBuilder, $"Contract Difficulty: {co.difficulty}, Difficulty UI Mod: {co.difficultyUIModifier}", indent);
                    debugStringBuilder.AppendLine();
                    // Each team writes its own selected unit lines into the shared builder, in
                    // this order: target, target's ally, employer.
                    co.targetTeam.GetSelectedUnitData(Data.MetadataDatabase.Instance, debugStringBuilder, indent);
                    debugStringBuilder.AppendLine();
                    co.targetsAllyTeam.GetSelectedUnitData(Data.MetadataDatabase.Instance, debugStringBuilder, indent);
                    debugStringBuilder.AppendLine();
                    co.employerTeam.GetSelectedUnitData(Data.MetadataDatabase.Instance, debugStringBuilder, indent);
                }
                else
                {
                    ContractOverride.AppendLabeledLine(debugStringBuilder, "ERROR", "No Contract Override specified", indent);
                }
            }

            contractData = debugStringBuilder.ToString();
            ContractInfoText.SetText(contractData);
        }

        public void Init()
        {
            UpdateStamp();
        }

        /// <summary>
        /// The report is rebuilt only when the panel turns visible, so it shows current data each
        /// time it opens.
        /// </summary>
        public void ToggleDisplayed()
        {
            gameObject.SetActive(!gameObject.activeSelf);
            if (gameObject.activeSelf)
            {
                UpdateStamp();
            }
        }

        public void CopyContractInfo()
        {
            Debug.Log("Copied contract info!");
            // Unity's TextEditor is used only to put contractData on the system clipboard through
            // SelectAll and Copy.
            TextEditor textEditor = new TextEditor { text = contractData };
            textEditor.SelectAll();
            textEditor.Copy();
        }
    }
}
