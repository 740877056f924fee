/*
 * Drives commander creation across three screens: background selection, name and appearance, and a
 * summary. CreateCharacter wires their events by mode. Outside career mode the flow runs from
 * backgrounds to portrait customization to the summary, and the summary's confirm ends creation.
 * In career mode the background panel hosts its own summary, and completing that panel ends
 * creation. createdPilot is shared state: CreatePilot rebuilds it from the name fields, portrait
 * and background results, and UpdateSummary and AllDone read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Portraits;


namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_CharacterCreation")]
	public class SGCharacterCreationWidget : UIModule
	{
		private StatCollection characterCollection;
		private ZENVORIA.Collections.TagSet characterTags;
		private SimGameState SimGame;
		private int CurrentSlideIndex;
		private List<SimGameEventResult> results;
		/// <summary>The results of the backgrounds chosen, as the selection collected them when the creation was done.</summary>
		public List<SimGameEventResult> Results => results;
		private Pilot createdPilot;
		private UnityEngine.Events.UnityAction<Pilot> OnComplete;
		private SGCharacterCreationSummaryScreen summaryScreen;

		#region References (using getters to avoid the need to rely on the aspect of the UIModule referencing the scene, because of PrefabName & OnAddToScene)
		/// <summary>
		/// These fields are filled lazily by the getters in the View region.
		/// </summary>
		private SGCharacterCreationBackgroundSelectionPanel _backgroundSelection;
		private SGCharacterCreationNameAndAppearanceScreen _nameAndAppearance;
		private SGCharacterCreationNamePanel _namePanel;
		#endregion


		/// <summary>
		/// Sets OnComplete and SimGame, which later steps read, so this must run before any
		/// navigation. Each run starts with a fresh stat collection and tag set.
		/// </summary>
		public void CreateCharacter(UnityEngine.Events.UnityAction<Pilot> OnComplete, SimGameState simGame)
		{
			var dataManager = simGame.DataManager;

			this.gameObject.SetActive(true);
			this.OnComplete = OnComplete;
			this.SimGame = simGame;

			this.characterCollection = new StatCollection();
			this.characterTags = new ZENVORIA.Collections.TagSet();

			this.OnBGUpdate(0);

			nameAndAppearance.Visible = false;
			backgroundSelection.SetupQuestions(dataManager);
			backgroundSelection.Visible = false;

			backgroundSelection.Close += ConfirmAndClose;
			// Added first because UnityEvent listeners run in the order they were added. The pilot
			// is therefore built before the summary or career handler on GoForth reads it.
			nameAndAppearance.GoForth.AddListener(CreatePilotFromSelections);

			if (!simGame.IsCareerMode())
			{
				backgroundSelection.onComplete.AddListener(GoToPortraitCustomization);

				nameAndAppearance.GoForth.AddListener(GoToSummaryScreen);
				nameAndAppearance.GoBack.AddListener(GoToBackgroundSelection);
				summaryScreen = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGCharacterCreationSummaryScreen>();
				summaryScreen.Visible = false;
				summaryScreen.Reset += Reset;
				summaryScreen.OnComplete += AllDone;
				backgroundSelection.Visible = true;
				// make sure is in front
				SiblingIndex = summaryScreen.SiblingIndex + 1;
			}
			else
			{
				backgroundSelection.onComplete.AddListener(AllDone);

				nameAndAppearance.GoForth.AddListener(() => {
					UpdateSummary();
					nameAndAppearance.Visible = false;
					backgroundSelection.Visible = true;
				});
				nameAndAppearance.GoBack.AddListener(() => {
					nameAndAppearance.Visible = false;
					backgroundSelection.Visible = true;
				});

				// The backgroundSelection getter creates the career panel type when the game's
				// simulation is in career mode, and this cast relies on that. The panel's own
				// summary then stands in for the standalone summary module.
				var post_screen = (backgroundSelection as SGCharacterCreationCareerBackgroundSelectionPanel);
				summaryScreen = post_screen.summary;
				summaryScreen.OnComplete += post_screen.Done;
                // The career panel rebuilds the pilot through CreatePilot whenever it asks for an
                // update.
                post_screen.onPilotUpdated = CreatePilot;
				// Wait until the portraits are done - so as soon as it's shown, it looks complete
				StartCoroutine(WaitForPortraitPresetsToLoadAndThen(() => {
					backgroundSelection.Visible = true;
				}));
				

			}
			StartMusic();

		}

		private void StartMusic()
        {
			AudioEventManager.SetMusicState(AudioState_Music_State.character_creation, AudioSwitch_Mission_Status.character_creation_start, AudioState_Player_State.alive, false);

		}

		private void EndMusic()
		{
			AudioEventManager.SetMusicState(AudioState_Music_State.character_creation, AudioSwitch_Mission_Status.character_creation_end, AudioState_Player_State.alive, false);

		}
		/// <summary>
		/// Clears the chosen backgrounds and returns to background selection; createdPilot stays
		/// until the next build.
		/// </summary>
		private void Reset()
		{
			backgroundSelection.ClearPlayerSelections();
			GoToBackgroundSelection();
		}


		public void GoToPortraitCustomization()
		{
			AudioEventManager.SetMusicState(AudioState_Music_State.character_creation, AudioSwitch_Mission_Status.appearance, AudioState_Player_State.alive, false);

			// Reopening customization restores the portrait of a pilot that was already built.
			StartCoroutine(WaitForPortraitPresetsToLoadAndThen(() => {
				if (createdPilot != null)
				{
					nameAndAppearance.selectedPortrait = createdPilot.pilotDef.PortraitSettings;
				}

				backgroundSelection.Visible = false;
				nameAndAppearance.Visible = true;
			}));
		}

		private System.Collections.IEnumerator WaitForPortraitPresetsToLoadAndThen(System.Action a)
		{
			// The loading popup and the loop below watch the same flag; the action runs on the
			// first frame after the list is populated.
			LoadingCurtain.ShowPopupUntil(() => { return nameAndAppearance.PortraitSelection.ListPopulated; }, "Generating Portraits");
			while (!nameAndAppearance.PortraitSelection.ListPopulated)
			{
				yield return null;
			}
			a();
		}

		
		private void GoToBackgroundSelection()
		{
			nameAndAppearance.Visible = false;
			summaryScreen.Visible = false;
			backgroundSelection.Visible = true;
		}

		private void GoToSummaryScreen()
		{
			AudioEventManager.SetMusicState(AudioState_Music_State.character_creation, AudioSwitch_Mission_Status.skills, AudioState_Player_State.alive, false);

			backgroundSelection.Visible = false;
			nameAndAppearance.Visible = false;
			UpdateSummary();
			summaryScreen.Visible = true;
		}

		private void UpdateSummary()
		{
			// A large portrait from the appearance screen overrides the rendered preset on the
			// summary.
			if (nameAndAppearance.largePortrait) {
				summaryScreen.SetPortrait(nameAndAppearance.largePortrait);
            }
			summaryScreen.Summarize(createdPilot.pilotDef, SimGame.DataManager, backgroundSelection.playerBackground);
		}
		
		/// <summary>
		/// Results are copied before the background panel is pooled. Unity's boolean test skips
		/// screens that are absent. The pilot goes to OnComplete before this module pools itself.
		/// </summary>
		private void AllDone()
		{
			EndMusic();
			results = backgroundSelection.results;
			// Cleanup
			if (summaryScreen) {
                summaryScreen.Pool(false);
			}
			if (nameAndAppearance)
			{
				nameAndAppearance.Pool(false);
			}
			if (backgroundSelection)
			{
				backgroundSelection.Pool(false);
			}
			this.OnComplete(new Func<Pilot>(() => { return createdPilot; })());
			this.Pool(false);

		}


		#region Data

		public void ApplyBackground(BackgroundDef bgDef)
		{
		}

		#endregion

		#region View

		/// <summary>
		/// Reads career mode from the global game instance, not from the SimGame field.
		/// </summary>
		private bool careerMode
		{
			get
			{
				return LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.IsCareerMode();
			}
		}
		
		private SGCharacterCreationBackgroundSelectionPanel backgroundSelection
		{
			get
			{
				if (!_backgroundSelection)
				{
					// The concrete panel type is fixed at first access and cached after that.
					if (careerMode) {
                        _backgroundSelection = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGCharacterCreationCareerBackgroundSelectionPanel>();
					}
                    else
					{
                        _backgroundSelection = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGCharacterCreationCampaignBackgroundSelectionPanel>();
                    }
				}

				return _backgroundSelection;
			}
		}
		private SGCharacterCreationNameAndAppearanceScreen nameAndAppearance
		{
			get
			{
				if (!_nameAndAppearance)
				{
					_nameAndAppearance = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGCharacterCreationNameAndAppearanceScreen>();
				}

				return _nameAndAppearance;
			}
		}


		private string descriptionId { get { return "commander"; } }
		private string iconName { get { return "commander_icon"; } }

		private string details
		{
			get {
                StringBuilder builder = new StringBuilder();
                // Adds one bio line per chosen background.
                foreach (BackgroundDef backgroundDef in backgroundSelection.playerBackground)
                {
                    builder.AppendLine(backgroundDef.BioDescription);
                }

                return builder.ToString();
            }
		}

		private SGCharacterCreationNamePanel namePanel
		{
			get
			{
				if (!_namePanel)
				{
					_namePanel = nameAndAppearance.Name;
				}

				return _namePanel;
			}
		}

		private string firstName { get => namePanel.firstName.text; }
		private string lastName { get => namePanel.lastName.text; }
		private string callsign { get => namePanel.callsign.text; }
		private BattleTech.Gender gender { get => nameAndAppearance.Name.gender; }
		private int newAge { get => 20; }
		private BattleTech.Portraits.PortraitSettings portraitSettings {
			get => nameAndAppearance.portraitSettings;
		}
		#endregion

		

		/// <summary>
		/// Bypasses background choice: selections are cleared, a stock pilot is loaded from
		/// PilotDefs under a fixed key, and the flow goes straight to the summary.
		/// </summary>
		public void Skip()
		{
			this.backgroundSelection.ClearPlayerSelections();

			createdPilot = CreatePlaceholderPilot();
			GoToSummaryScreen();
		}

		private void CreatePilotFromSelections() {
			createdPilot = CreatePilot();
		}

		public void SetPilot(Pilot p)
		{
			createdPilot = p;
		}

		private Pilot CreatePlaceholderPilot()
		{
			string key = "pilot_commander_temp";
			PilotDef pilotDef = SimGame.DataManager.PilotDefs.Get(key);
			return new Pilot(pilotDef, key, false);
		}

        /// <summary>
        /// Generates a name, then polls the appearance screen's Initialized flag every 0.1 seconds
        /// before calling resultAction.
        /// </summary>
        public IEnumerator RandomlyGenerateNameAndAppearanceAndThen(System.Action resultAction)
        {
			nameAndAppearance.Name.GenerateRandomName();
			while (!nameAndAppearance.Initialized) {
				yield return new WaitForSeconds(0.1f);
            }
			resultAction();
        }



		/// <summary>
		/// Clears the stats and tags gathered for the character.
		/// </summary>
		private void OnBGUpdate(int i)
		{
			this.characterCollection.Reset(true);
			this.characterTags.Clear();
		}


		#region Clean-Up
		public void ConfirmAndClose()
		{
			// Only "Yes" closes; "No" and Escape leave creation open.
			GenericPopupBuilder.Create("Quit to main menu", "Are you sure?")
					.AddButton("No", null, true)
					.AddButton("Yes", new System.Action(Close), true)
					.CancelOnEscape()
					.IsNestedPopupWithBuiltInFader()
					.Render();
		}

		public void Close()
		{
			summaryScreen.Pool(false);
			nameAndAppearance.Pool(false);
			backgroundSelection.Pool(false);
			Pool(false);


			// Registered before Show, so once the curtain covers the screen the simulation is
			// cleared and the main menu is loaded.
			LoadingCurtain.ExecuteWhenVisible(() => { 
				UnityGameInstance.BattleTechGame.ClearSimulation();
				LevelLoader.LoadScene("MainMenu", "Insterstitial_Cleanup");
			});
			LoadingCurtain.Show();
		}

		#endregion

		

		#region Builder

		private bool CanCreate()
		{
			return !string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(callsign);
		}

		/// <summary>
		/// Returns null, with a warning, unless first name, last name and callsign are all
		/// non-empty. Each background's results are applied in order into a new stat collection and
		/// tag set. The four skills and the abilities are read from these, and "commander_player"
		/// is added to the tags. The result is also stored in createdPilot.
		/// </summary>
		public Pilot CreatePilot()
		{
			if (!this.CanCreate())
			{
				Debug.LogWarning("Can't create profile :(");
				return null;
			}
			StatCollection statCollection = new StatCollection();
			ZENVORIA.Collections.TagSet tags = new ZENVORIA.Collections.TagSet();
			foreach (BackgroundDef bg in backgroundSelection.playerBackground)
			{
				SimGameState.ApplySimGameResult(bg.Results, statCollection, tags);
			}
			tags.Add("commander_player");
			var desc = new HumanDescriptionDef(descriptionId, callsign, firstName, lastName, callsign, gender, BattleTech.FactionEnumeration.GetNoFactionValue(), newAge, details, "");
			var pilotDef = new PilotDef(
				desc, 
				GetPilotStat(SimGameState.GetGunnerySkill(statCollection)),
				GetPilotStat(SimGameState.GetPilotingSkill(statCollection)),
				GetPilotStat(SimGameState.GetGutsSkill(statCollection)),
				GetPilotStat(SimGameState.GetTacticsSkill(statCollection)),
				0, 3, false, 0, "",
				SimGameState.GetAbilities(statCollection),
				AIPersonality.Undefined,
				0, tags, 0, 0);
			// The portrait is taken from the appearance screen at the moment of building.
			pilotDef.PortraitSettings = nameAndAppearance.portraitSettings;
			pilotDef.SetHiringHallStats(true, false, true, false);
			createdPilot = new Pilot(pilotDef, "commander", false);
			return createdPilot;
		}


        #endregion

        // Clamps the skill down to between 1 and 10, rounding to the nearest integer
        private int GetPilotStat(float f){
			// For example, 11.6 rounds to 12 and clamps to 10, while 0.4 rounds to 0 and clamps to
			// 1. Mathf.RoundToInt sends 4.5 to the even value 4.
			return Mathf.Clamp(Mathf.RoundToInt(f), 1, 10);
		}

		/// <summary>
		/// "Accept" with all three names filled builds the pilot and passes it to OnComplete if one
		/// is set. It then runs Close, which also returns to the main menu.
		/// </summary>
		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			if (button == "Accept" && this.CanCreate())
			{
				if (this.OnComplete != null)
				{
                    this.OnComplete(this.CreatePilot());
                }
                this.Close();
			}
		}
	}
}
