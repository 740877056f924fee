using System;
using System.Collections.Generic;
using Localize;
using UnityEngine;

namespace BattleTech.UI
{
    public class BackgroundQuestion
    {
        public Text premise { get; private set; }
        public Text description { get; private set; }
        public Sprite backgroundImage { get; private set; }
        public Sprite backgroundImageWide { get; private set; }

        private string _premise
        {
            get { return questionDef.Description.Name; }
        }

        private string _description
        {
            get { return questionDef.Description.Details; }
        }

        public Text localizableDescription { get; private set; }

        private static BattleTech.Data.DataManager DataManager
        {
            get { return ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager; }
        }

        public int uiOrdering
        {
            get { return questionDef.UIOrdering; }
        }

        public bool isQuestion
        {
            get { return !string.IsNullOrEmpty(questionDef.backgroundOptionTag); }
        }

        public bool isFirstQuestion
        {
            get { return uiOrdering == 0; }
        }

        private BackgroundQuestionDef questionDef = null;

        /// <summary>
        /// Stays null rather than empty when the definition has no options, so callers must check
        /// for null.
        /// </summary>
        public List<BackgroundQuestionOption> choices = null;

        public BackgroundQuestion(BackgroundQuestionDef questionDef)
        {
            this.questionDef = questionDef;
            // Built once from the definition's strings, so later changes to the definition are not
            // reflected.
            premise = new Text(_premise);
            description = new Text(_description);

            // The images stay null until these callbacks run.
            questionDef.GetBackgroundImage((s) => { backgroundImage = s; });
            questionDef.GetWideBackgroundImage((s) => { backgroundImageWide = s; });

            List<BackgroundQuestionOption> tempOptions = new List<BackgroundQuestionOption>();
            foreach (var option in questionDef.GetOptions())
            {
                tempOptions.Add(new BackgroundQuestionOption(option, questionDef.DataManager));
            }
            if (tempOptions.Count > 0)
            {
                choices = tempOptions;
            }
        }

        /// <summary>
        /// Call this when the localizable text value for "description"
        /// needs to be modified.
        /// </summary>
        /// <param name="text">the new description text</param>
        public void SetLocalizableDescription(Text text)
        {
            localizableDescription = text;
            description = text;

            // We do not want to call a localization change on premise because its text could contain a
            // `<pagebreak>` and thus the splitting of the text of the intro would cause the premise
            // of the second page would show up without the formatting of the first line embedded
            // in the premise text.
        }

        public void PlayQuestionMusic()
        {
            string musicName = questionDef.questionMusic;
            if (!string.IsNullOrEmpty(musicName))
            {
                // Enum.Parse is case-sensitive and throws ArgumentException when the name matches
                // no AudioSwitch_Mission_Status member; an empty or null name leaves the music
                // unchanged.
                AudioSwitch_Mission_Status uiMusicStatus = (AudioSwitch_Mission_Status)Enum.Parse(typeof(AudioSwitch_Mission_Status), musicName);
                AudioEventManager.SetMusicState(AudioState_Music_State.character_creation, uiMusicStatus, AudioState_Player_State.alive);
            }
        }
    }
}
