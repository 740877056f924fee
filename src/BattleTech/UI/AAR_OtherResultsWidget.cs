/*
 * Lists the lasting consequences of a finished contract in a scrolling text area. FillInData picks
 * the contract override's failure or success results by contract state, builds their descriptions
 * through the sim state, and hands them to DisplayData. DisplayData rewrites the text and then
 * scrolls once layout has settled. InitData must run first, since the contract and its Override
 * are read without null checks.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class AAR_OtherResultsWidget : MonoBehaviour
    {
        Contract contract;
        SimGameState simState;

        [SerializeField] LocalizableText resultsText;
        [SerializeField] ScrollRect scrollbarArea;

        public void InitData(Contract theContract, SimGameState theSim)
        {
            contract = theContract;
            this.simState = theSim;
        }


        public void FillInData()
        {

            List<ResultDescriptionEntry> resultEntryList = new List<ResultDescriptionEntry>();
            // Retreated is handled the same as Failed. Any other state leaves the list empty,
            // which displays the no-consequences line.
            switch (contract.State)
            {
                case Contract.ContractState.Failed:
                    resultEntryList = simState.BuildSimGameResults(contract.Override.OnContractFailureResults, contract.GameContext);

                    break;
                case Contract.ContractState.Retreated:
                    resultEntryList = simState.BuildSimGameResults(contract.Override.OnContractFailureResults, contract.GameContext);

                    break;
                case Contract.ContractState.Complete:
                    resultEntryList = simState.BuildSimGameResults(contract.Override.OnContractSuccessResults, contract.GameContext);

                    break;
                default:

                    break;
            }

            DisplayData(resultEntryList);
        }

        public void DisplayData(List<ResultDescriptionEntry> entries)
        {


            resultsText.ClearText();
            if (entries != null && entries.Count > 0)
            {
                foreach (ResultDescriptionEntry entry in entries)
                {
                    resultsText.AppendLine(entry.Text);
                }
            }
            else
            {
                resultsText.AppendLine("No lasting consequences.");
            }

            resultsText.RefreshText();
            StartCoroutine(EndOfFrameScrollBarMovement());
        }

        /// <summary>
        /// Waiting for the end of the frame lets the refreshed text resize the content before the
        /// position is set. A vertical normalized position of 0 is the bottom of the scroll area.
        /// </summary>
        IEnumerator EndOfFrameScrollBarMovement()
        {
            yield return new WaitForEndOfFrame();
            scrollbarArea.verticalNormalizedPosition = 0;
        }
    }
}
