/*
 * Runs the end-of-mission panel over the combat HUD. Init hides it, then either ShowSuccess or
 * ShowFailure sets the headline, picks one of two button groups, tints the vignette, text and
 * listed images, and makes the panel visible. For a failed story mission, the simulation state
 * decides whether the restart and load-save buttons are usable: Ironman disables both, and having
 * no save slots disables loading. Button presses arrive as strings in ReceiveButtonPress. They
 * lead to the results scene behind a loading curtain, a reload of the active contract, a load-save
 * popup, or the main menu.
 */
using BattleTech.Save;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_missionEndScreen")]
    public class CombatHUDMissionEnd : UIModule
    {
        public Image Vignette;

        public LocalizableText Text;
        /// <summary>
        /// Each image here gets the same tint as the vignette and headline in colorize.
        /// </summary>
        public List<Image> ImagesToColorize;

        /// <summary>
        /// Hidden in Init and shown only when SetFailedObjective receives a non-empty description.
        /// </summary>
        public GameObject FailedObjectiveHolder;
        public LocalizableText FailedObjectiveText;

        /// <summary>
        /// Only one of this group and FailedStoryMissionButtonGroup is active at a time, as set by
        /// ShowButtons.
        /// </summary>
        public GameObject DefaultButtonGroup;
        public GameObject FailedStoryMissionButtonGroup;

        [SerializeField]
        private HBSDOTweenButton restartMissionButton;
        /// <summary>
        /// This may be null and is checked before use, unlike ironManTooltip.
        /// </summary>
        [SerializeField]
        private ZENVORIATooltipZENVORIAButton restartMissionTooltip;
        /// <summary>
        /// Holds the disabled-state tooltip for the load-save button in both the Ironman case and
        /// the no-saves case.
        /// </summary>
        [SerializeField]
        private ZENVORIATooltipZENVORIAButton ironManTooltip;
        [SerializeField]
        private HBSDOTweenButton loadSaveButton;

        public override void Init()
        {
            base.Init();

            // The panel stays hidden until ShowSuccess or ShowFailure sets Visible.
            this.Visible = false;

            FailedObjectiveHolder.SetActive(false);
        }

        public void ShowSuccess()
        {
            Text.SetText("MISSION SUCCESSFUL");
            // Success always uses the default button group.
            this.ShowButtons(false);
            this.colorize(Color.white);
            Visible = true;
        }

        public void ShowFailure(bool storyMission)
        {
            if (storyMission)
            {
                // Only the story-failure headline goes through localization; the other headlines
                // are literal.
                Text.text = Localize.Strings.T("DEFEATED");
                this.restartMissionButton.gameObject.SetActive(true);
                ShowButtons(true);

                SimGameState simGame = UnityGameInstance.BattleTechGame.Simulation;
                // The count stays 0 when there is no simulation, or when the simulation is neither
                // a campaign nor a career. With a non-null simulation that is neither, the
                // no-saves branch below therefore disables loading.
                int saveCount = 0;
                if (simGame != null && simGame.IsCampaign)
                {
                    saveCount = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.GetAllCampaignSlots().Count;
                }
                else if (simGame != null && simGame.IsCareerMode())
                {
                    saveCount = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.GetAllCareerSlots().Count;
                }

                // Ironman is checked first, so it takes precedence over the no-saves case even
                // when save slots exist.
                if (simGame != null &&
                    simGame.IsIronmanCampaign == true)
                {
                    // ShowFailure never sets these buttons back to Enabled; it only disables them.
                    this.restartMissionButton.SetState(ButtonState.Disabled);
                    this.loadSaveButton.SetState(ButtonState.Disabled);

                    BaseDescriptionDef def = new BaseDescriptionDef("imcr", "Cannot Restart", "Cannot Restart while in Ironman mode", "");
                    if (this.restartMissionTooltip != null)
                    {
                        this.restartMissionTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetTooltipStateData(def));
                    }
                    BaseDescriptionDef loadSaveDef = new BaseDescriptionDef("imcls", "Cannot Load Save", "Cannot load a save game while in Ironman mode", "");
                    this.ironManTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetTooltipStateData(loadSaveDef));
                }
                else if (simGame != null && saveCount < 1)
                { // no saves, can't load
                    this.loadSaveButton.SetState(ButtonState.Disabled);
                    BaseDescriptionDef loadSaveDef = new BaseDescriptionDef("No Saves To Load At Mission End", "Cannot Load Save", "There are no available saves to load", "");
                    this.ironManTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetTooltipStateData(loadSaveDef));
                }
            }
            else
            {
                // A non-story failure hides the restart button and shows the default group, whose
                // Exit is also what Enter triggers.
                this.restartMissionButton.gameObject.SetActive(false);
                Text.SetText("MISSION FAILED");
                ShowButtons(false);
            }
            // Both kinds of failure get the red tint.
            this.colorize(Color.red);
            Visible = true;
        }

        /// <summary>
        /// true shows the story-failure group and false shows the default group; the two are never
        /// active together.
        /// </summary>
        private void ShowButtons(bool storyFailure)
        {
            this.DefaultButtonGroup.SetActive(!storyFailure);
            this.FailedStoryMissionButtonGroup.SetActive(storyFailure);
        }

        public void SetFailedObjective(string description)
        {
            // The text is set even when it is empty; only the holder's visibility depends on the
            // value.
            FailedObjectiveText.SetText(description);
            // A hidden objective or an unknown GUID gives no name, so nothing is shown for it.
            FailedObjectiveHolder.SetActive(!string.IsNullOrEmpty(description));
        }

        /// <summary>
        /// Copies only the RGB of target and keeps each element's own alpha. For example, a
        /// vignette at (0,0,0,0.5) tinted red becomes (1,0,0,0.5), so translucency survives.
        /// </summary>
        private void colorize(Color target)
        {
            Color c = this.Vignette.color;
            c.r = target.r;
            c.g = target.g;
            c.b = target.b;
            Vignette.color = c;

            c = Text.color;
            c.r = target.r;
            c.g = target.g;
            c.b = target.b;
            Text.color = c;
            for (int i = 0; i < ImagesToColorize.Count; i++)
            {
                colorizeImage(ImagesToColorize[i], target);
            }
        }

        private void colorizeSVG(SVGImporter.SVGImage image, Color target)
        {
            Color c = image.color;
            c.r = target.r;
            c.g = target.g;
            c.b = target.b;
            image.color = c;
        }

        /// <summary>
        /// Follows the same RGB-only rule as colorize, keeping the image's alpha.
        /// </summary>
        private void colorizeImage(Image image, Color target)
        {
            Color c = image.color;
            c.r = target.r;
            c.g = target.g;
            c.b = target.b;
            image.color = c;
        }

        /// <summary>
        /// Returns true whichever group is showing, so Enter counts as handled even when the
        /// story-failure group is up and no action runs.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            if (this.DefaultButtonGroup.activeSelf)
            {
                ReceiveButtonPress("Exit");
            }
            return true;
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            if (button == "Exit")
            {
                // The scene work waits until the curtain covers the screen. Modules are pooled and
                // combat audio is stopped before the results scene starts loading.
                LoadingCurtain.ExecuteWhenVisible(() =>
                {
                    UIManager.Instance.PoolAllModules();
                    CombatGameState.ShutdownCombatAudio();
                    LevelLoader.LoadScene("MissionResultLauncher");
                });
                // The curtain stays up until the loader's target is the results scene and loading
                // has finished.
                LoadingCurtain.ShowUntil(() => LevelLoader.LoaderTarget == "MissionResultLauncher" && LevelLoader.IsLoaded);
                return;
            }
            else if (button == "RestartMission")
            {
                LoadTransitioning transitioning = LoadTransitioning.Instance;
                // The reload uses the contract active in the current combat.
                Contract currentContract = UnityGameInstance.BattleTechGame.Combat.ActiveContract;
                transitioning.ReloadCombatMission(currentContract);
            }
            else if (button == "LoadSavedGame")
            {
                this.ShowLoadScreen();
            }
            else if (button == "ExitToMainMenu")
            {
                this.ExitToMainMenu();
            }
        }

        /// <summary>
        /// Logs the restart outcome, then either shows the panel again or pools it, depending on
        /// maintainState.
        /// </summary>
        private void OnRestartMissionResult(bool success, bool maintainState)
        {
            if (success)
            {
                Debug.Log("Restarting story mission!");
            }
            else
            {
                Debug.LogError("Failed to restart story mission!");
            }

            if (maintainState)
            {
                this.Visible = true;
            }
            else
            {
                base.Pool();
            }
        }

        /// <summary>
        /// Does nothing when there is no simulation, or when it is neither a campaign nor a career.
        /// In that case the panel stays visible.
        /// </summary>
        private void ShowLoadScreen()
        {
            SimGameState simGame = UnityGameInstance.BattleTechGame.Simulation;
            if (simGame == null)
            {
                return;
            }

            SGLoadSavedGameScreen loadGameModule = null;
            if (simGame.IsCampaign)
            {
                loadGameModule = UIManager.Instance.GetOrCreatePopupModule<SGLoadSavedGameScreen>();
            }
            else if (simGame.IsCareerMode())
            {
                // The career screen is stored in the SGLoadSavedGameScreen variable, so both
                // screens share the exitAction handling below.
                loadGameModule = UIManager.Instance.GetOrCreatePopupModule<SGLoadSavedCareerScreen>();
            }
            if (loadGameModule == null)
            {
                return;
            }

            // Puts the popup last among its siblings so it draws over the other UI.
            loadGameModule.transform.SetAsLastSibling();
            // The panel hides while the popup is open, and closing the popup brings it back
            // through this callback.
            loadGameModule.exitAction = () =>
            {
                this.Visible = true;
            };
            this.Visible = false;
        }

        private void ExitToMainMenu()
        {
            LoadTransitioning loadTransitioning = LoadTransitioning.Instance;
            loadTransitioning.GoToMainMenu();
        }
    }
}
