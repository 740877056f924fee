/*
 * Drives the campaign character-creation background questionnaire, showing questions one at a
 * time. Questions with choices present an options panel; the selection is stored per choice
 * question in choices and appended to playerBackground when advancing. Buttons, Enter,
 * Shift+Enter, Escape and two camera-pan inputs all route into ReceiveButtonPress or SelectOption.
 * After the last question, Done groups every background def by section and turns each section's
 * chosen option into the result list for the base class. Setup resets selections to the first
 * question and waits for its background image.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using Localize;
using UnityEngine;
using UnityEngine.UI;
using Text = Localize.Text;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_characterCreation-Screen")]
    public class SGCharacterCreationCampaignBackgroundSelectionPanel : SGCharacterCreationBackgroundSelectionPanel
    {
        public CharacterCreationDescriptionPanel leftDescriptionPanelRootObj;

        private TMProWrapper.LocalizableText _description;

        public CharacterCreationOptionsPanel optionsPanel;

        public TMProWrapper.LocalizableText backgroundQuestion;

        public HorizontalLayoutGroup backgroundQuestionLayout;

        public ZENVORIAButton nextButton;

        public ZENVORIAButton prevButton;

        public CharacterCreationDescriptionPanel choiceDescription;

        private BackgroundQuestionOption selectedOption;

        private bool skipping = false;

        /// <summary>
        /// Lazily caches the first text component found under the left description panel.
        /// </summary>
        private TMProWrapper.LocalizableText description
        {
            get
            {
                if (!_description)
                {
                    _description = leftDescriptionPanelRootObj.GetComponentInChildren<TMProWrapper.LocalizableText>();
                }
                return _description;
            }
        }

        public override bool HandleEnterKeypress()
        {
            // Shift+Enter skips ahead once; the skipping flag keeps later presses from triggering
            // the skip again.
            if ((Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) && !skipping)
            {
                skipping = true;
                ReceiveButtonPress("skip");
            }
            else
            {
                ClickButtonIfVisible(nextButton);
            }
            // Returns true on both paths, marking the key as handled.
            return true;
        }

        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("prev");
            return true;
        }

        public override void SetupQuestions(DataManager dataManager)
        {
            base.SetupQuestions(dataManager);
            SetupBackground();
            ClearPlayerSelections();
            StartCoroutine(SetTheDamnBackground());
            optionsPanel.SetupButtons(this);
        }

        // Sometimes, the BG image for the 1st question just bugs out
        public IEnumerator SetTheDamnBackground()
        {
            // Yields one frame at a time until the first question has an image, then applies its
            // standard, not wide, sprite.
            while (questions[0].backgroundImage == null)
            {
                yield return null;
            }
            background.sprite = questions[0].backgroundImage;
        }

        public override void Done()
        {
            var sections = new Dictionary<int, List<BackgroundDef>>();
            var defs = LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager.BackgroundDefs;
            foreach (string item in defs.Keys)
            {
                BackgroundDef def = defs.Get(item);
                if (!sections.ContainsKey(def.BackgroundSection))
                {
                    sections.Add(def.BackgroundSection, new List<BackgroundDef>());
                }
                sections[def.BackgroundSection].Add(def);
            }
            // Section numbers are used directly as indices into this array and into
            // choiceQuestions and choices, so they must run from 0 to one less than the number of
            // sections. For example, sections 0, 1 and 2 give a three-element array.
            SimGameEventResult[] sectionResults = new SimGameEventResult[sections.Keys.Count];
            foreach (var idx in sections.Keys)
            {
                // Converts the stored UI index into a position within that section's list, whose
                // Results become that section's entry.
                int optionIndex = FindOptionByUIIndex(choiceQuestions[idx], choices[idx]);
                sectionResults[idx] = sections[idx][optionIndex].Results;
            }
            results = new List<SimGameEventResult>(sectionResults);
            base.Done();
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (button.StartsWith("option") && button.Length == 7)
            {
                char c = button[6];
                if (c >= '0' && c <= '9')
                {
                    // Maps the digit to a zero-based option: "option1" gives '1' (49) minus 49 =
                    // 0, and "option3" gives 2.
                    SelectOption(c - 49);
                }
            }
            else if (button == "prev")
            {
                if (questionIdx > 0)
                {
                    int previousIdx;
                    questionIdx = (previousIdx = questionIdx - 1);
                    // Stepping back onto a choice question removes the last recorded background
                    // def, which "next" added when leaving that question.
                    if (choiceQuestions.Contains(previousIdx) && playerBackground.Count > 0)
                    {
                        playerBackground.RemoveAt(playerBackground.Count - 1);
                    }
                    ShowQuestion(questions[previousIdx]);
                }
                else
                {
                    // Going back from the first question leaves the screen through Cancel.
                    Cancel();
                }
                LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
            }
            else if (button == "next")
            {
                if (questionIdx < questions.Length - 1)
                {
                    if (selectedOption != null)
                    {
                        // Only choice questions have a selectedOption, because ShowQuestion clears
                        // it and SelectOption sets it.
                        playerBackground.Add(selectedOption.bgDef);
                    }
                    NextQuestion();
                }
                else
                {
                    // On the last question, "next" finishes the whole questionnaire instead of
                    // advancing.
                    Done();
                }
                LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
            }
            else if (button == "skip")
            {
                // Repeated "next" presses advance until the last question is showing, each
                // recording the current selection, including a randomly preselected one. Done is
                // not called here, so the last question stays open.
                while (questionIdx < questions.Length - 1)
                {
                    ReceiveButtonPress("next");
                }
            }
        }

        public void ShowQuestion(BackgroundQuestion question)
        {
            backgroundQuestion.SetText(question.premise);
            question.PlayQuestionMusic();
            if ((bool)question.backgroundImage)
            {
                // Ultra-wide screens get the wide variant, but only when the standard image
                // exists.
                background.sprite = isUltraWide ? question.backgroundImageWide : question.backgroundImage;
            }
            prevButton.gameObject.SetActive(!question.isFirstQuestion);
            selectedOption = null;
            if (question.choices != null && question.choices.Count > 0)
            {
                optionsPanel.SetOptions(question.choices);
                optionsPanel.gameObject.SetActive(true);
                choiceDescription.gameObject.SetActive(true);
                choiceQuestionIdx = FindChoiceQuestion(questionIdx);
                leftDescriptionPanelRootObj.gameObject.SetActive(false);
                // A value of -1 marks a choice question not answered yet: the description is
                // blanked and a random option is preselected. Random.Range with ints excludes the
                // upper bound, so it picks from 0 to count-1.
                if (choices[choiceQuestionIdx] == -1)
                {
                    choiceDescription.SetData(Text.Blank, null, Text.Blank);
                    nextButton.SetState(ButtonState.Disabled);
                    SelectOption(UnityEngine.Random.Range(0, questions[questionIdx].choices.Count));
                }
                else
                {
                    SelectOption(choices[choiceQuestionIdx]);
                }
            }
            else
            {
                optionsPanel.gameObject.SetActive(false);
                choiceDescription.gameObject.SetActive(false);
                leftDescriptionPanelRootObj.gameObject.SetActive(true);
                // Non-choice questions show their description, which SelectOption may have
                // replaced with the previous choice's intro.
                description.enabled = true;
                leftDescriptionPanelRootObj.SetData(Text.Blank, null, question.description);
                nextButton.SetState(ButtonState.Enabled);
            }
        }

        /// <summary>
        /// Returns the position of questionIdx within choiceQuestions, which is its index into
        /// choices, or -1 for a question without choices.
        /// </summary>
        protected int FindChoiceQuestion(int questionIdx)
        {
            for (int i = 0; i < choiceQuestions.Count; i++)
            {
                if (choiceQuestions[i] == questionIdx)
                {
                    return i;
                }
            }
            return -1;
        }

        protected override void Update()
        {
            if (Visible)
            {
                base.Update();
                // Turning the layout group off and on again every visible frame makes it lay out
                // the question text again.
                backgroundQuestionLayout.enabled = false;
                backgroundQuestionLayout.enabled = true;
                bool onChoiceQuestion = FindChoiceQuestion(questionIdx) >= 0;
                if (onChoiceQuestion && BTInput.Instance.DynamicActions["Camera Pan Back"].WasReleased)
                {
                    int option = choices[choiceQuestionIdx];
                    int count = questions[choiceQuestions[choiceQuestionIdx]].choices.Count;
                    // Pan Back moves to the next option and wraps around: option 2 of 3 becomes (2
                    // + 1) % 3 = 0.
                    option = (option + 1) % count;
                    SelectOption(option);
                }
                else if (onChoiceQuestion && BTInput.Instance.DynamicActions["Camera Pan Forward"].WasReleased)
                {
                    int option = choices[choiceQuestionIdx];
                    int count = questions[choiceQuestions[choiceQuestionIdx]].choices.Count;
                    // The C# remainder keeps the sign, so option 0 gives -1 % 3 = -1, which the
                    // check below wraps to 2.
                    option = (option - 1) % count;
                    if (option < 0)
                    {
                        option = count - 1;
                    }
                    SelectOption(option);
                }
            }
        }

        public void NextQuestion()
        {
            if (questions.Length != 0)
            {
                // questionIdx is incremented before indexing, so callers keep it below the last
                // index.
                ShowQuestion(questions[++questionIdx]);
            }
        }

        public override void ClearPlayerSelections()
        {
            base.ClearPlayerSelections();
            questionIdx = 0;
            if (questionIdx < questions.Length)
            {
                ShowQuestion(questions[questionIdx]);
            }
        }

        public void SelectOption(int optionNum)
        {
            optionsPanel.SelectOption(optionNum);
            BackgroundDef option = optionsPanel.GetOption(optionNum);
            // The panel's option is matched back to the question's choice by comparing its
            // OptionName with each choice's text.
            int index = FindOption(option.OptionName);
            selectedOption = questions[questionIdx].choices[index];
            selectedOption.PlayQuestionChoiceMusicTrigger();
            // ShowQuestion sets choiceQuestionIdx, so this stores the answer for the question
            // currently shown.
            choices[choiceQuestionIdx] = optionNum;
            nextButton.SetState(ButtonState.Enabled);
            if (!string.IsNullOrEmpty(option.Intro) && (questionIdx + 1) < questions.Length)
            {
                // The chosen option's intro becomes the description of the following question, if
                // one exists.
                questions[questionIdx + 1].SetLocalizableDescription(new Text(option.Intro));
            }
            choiceDescription.SetData(new Text(selectedOption.text), selectedOption.logoSprite, new Text(selectedOption.description));
        }

        private int FindOption(string name)
        {
            for (int i = 0; i < questions[questionIdx].choices.Count; i++)
            {
                if (questions[questionIdx].choices[i].text == name)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
