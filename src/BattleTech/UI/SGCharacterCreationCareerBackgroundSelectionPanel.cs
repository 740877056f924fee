using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.Data;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Career mode background page: every choice question is on one page, each with its current
    /// option, and the summary beside them shows the pilot those choices make. Options start at
    /// random, and so do the commander's name and appearance; "cycleN" steps question N, "random" rerolls all,
    /// "name" opens the name and appearance screen, "done" finishes.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfScrn_characterCreation-CareerScreen")]
    public class SGCharacterCreationCareerBackgroundSelectionPanel : SGCharacterCreationBackgroundSelectionPanel
    {
        public SGCharacterCreationSummaryScreen summary;

        public TMProWrapper.LocalizableText[] choiceLabels;

        /// <summary>
        /// Rebuilds the pilot from the current choices; set by the character creation widget.
        /// </summary>
        public Func<Pilot> onPilotUpdated;

        public override void SetupQuestions(DataManager dataManager)
        {
            base.SetupQuestions(dataManager);
            SetupBackground();
            ClearPlayerSelections();
            StartCoroutine(creation.RandomlyGenerateNameAndAppearanceAndThen(() => StartCoroutine(SummarizeOnceRendered())));
        }

        /// <summary>
        /// The summary renders the commander's portrait itself, which cancels a render still running: the name and
        /// appearance screen's own render of it comes first.
        /// </summary>
        private IEnumerator SummarizeOnceRendered()
        {
            PortraitRenderPanel shown = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SGCharacterCreationNameAndAppearanceScreen>().portraitRenderPanel;
            while (shown.showingDefaultPortrait)
            {
                yield return null;
            }
            RefreshSelections();
        }

        private static SGCharacterCreationWidget creation
        {
            get { return ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.CharacterCreation; }
        }

        public override void ClearPlayerSelections()
        {
            base.ClearPlayerSelections();
            RandomizeChoices();
        }

        private void RandomizeChoices()
        {
            for (int i = 0; i < choiceQuestions.Count; i++)
            {
                choices[i] = UnityEngine.Random.Range(0, questions[choiceQuestions[i]].choices.Count);
            }
            RefreshSelections();
        }

        /// <summary>
        /// The background list holds one entry per choice question, in question order.
        /// </summary>
        private void RefreshSelections()
        {
            playerBackground.Clear();
            for (int i = 0; i < choiceQuestions.Count; i++)
            {
                BackgroundQuestionOption option = questions[choiceQuestions[i]].choices[choices[i]];
                playerBackground.Add(option.bgDef);
                if (choiceLabels != null && i < choiceLabels.Length && choiceLabels[i] != null)
                {
                    choiceLabels[i].SetText(option.text);
                }
            }
            if (onPilotUpdated != null && summary != null)
            {
                Pilot pilot = onPilotUpdated();
                if (pilot != null)
                {
                    summary.Summarize(pilot.pilotDef, dataManager, playerBackground);
                }
            }
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            int question;
            if (button.StartsWith("cycle") && int.TryParse(button.Substring(5), out question) && question >= 0 && question < choiceQuestions.Count)
            {
                choices[question] = (choices[question] + 1) % questions[choiceQuestions[question]].choices.Count;
                RefreshSelections();
            }
            else if (button == "random")
            {
                RandomizeChoices();
            }
            else if (button == "name")
            {
                creation.GoToPortraitCustomization();
            }
            else if (button == "done")
            {
                Done();
            }
            else if (button == "prev")
            {
                Cancel();
            }
        }

        public override void Done()
        {
            results = new List<SimGameEventResult>();
            foreach (BackgroundDef def in playerBackground)
            {
                results.Add(def.Results);
            }
            base.Done();
        }

        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("prev");
            return true;
        }
    }
}
