/*
 * Shows the finished commander: the pilot's portrait, description and one panel per chosen
 * background. The "reset" and "confirm" buttons, also reached through Escape and Enter, clear the
 * tooltip and raise Reset or OnComplete for the owner to handle. A portrait given to SetPortrait
 * replaces the rendered preset in Summarize until a Reset clears it.
 */
using System.Collections.Generic;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_07-characterCreation-BackgroundScreen-07")]
    public class SGCharacterCreationSummaryScreen : UIModule
    {

        #region Variables
        public PortraitRenderPanel portraitRenderer;
        public PilotDescriptionPanel pilotDescription;
        public CharacterDescriptionBackgroundPanel[] backgroundPanels;
        private Texture2D customPortrait;
        #endregion

        #region Events
        public event System.Action OnComplete;
        public event System.Action Reset;
        #endregion

        #region Methods

        public void SetPortrait(Texture2D portrait)
        {
            // Stored as well as shown, so Summarize can skip rendering over it.
            portraitRenderer.portraitPreviewImage.texture = customPortrait = portrait;
        }

        public void Start()
        {
            // Registered in Start, so every Reset raised afterwards also drops the custom
            // portrait.
            this.Reset += () => { this.customPortrait = null; } ;
        }
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            if (button == "reset")
            {
                LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
                this.Reset.Invoke();
            } else if (button == "confirm")
            {
                LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
                this.OnComplete.Invoke();
            }

        }

        /// <summary>
        /// Returning true reports the key as handled; the Escape handler does the same.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            ReceiveButtonPress("confirm");
            return true;
        }

        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("reset");
            return true;
        }


        public void Summarize(PilotDef pilot, Data.DataManager dataManager, List<BackgroundDef> playerBackgrounds)
        {
            if (!customPortrait)
            {
                portraitRenderer.Render(pilot.PortraitSettings);
            }
            pilotDescription.SetData(pilot);
            for (int i = 0; i < playerBackgrounds.Count; i++)
            {
                // BackgroundSection is used as the panel index. With 3 panels, section 3 is logged
                // rather than indexed.
                if (playerBackgrounds[i].BackgroundSection < backgroundPanels.Length)
                {
                    backgroundPanels[playerBackgrounds[i].BackgroundSection].SetData(playerBackgrounds[i], dataManager);
                }
                else
                {
                    Debug.LogErrorFormat("Invalid background section {0} specified for player background {1}", playerBackgrounds[i].BackgroundSection, playerBackgrounds[i].BioDescription);
                }
            }
        }
        #endregion
    }
}
