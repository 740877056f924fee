/*
 * Shows one faction's name, icon, raw reputation with its tier name, a bar split into positive and
 * negative fills, and alliance controls. Init stores the simulation, the faction and an optional
 * refresh callback, sets up tooltips, and draws through RefreshWidget unless bIsAAR is set.
 * FillInContractChange draws the same fields for a single contract's change instead of the
 * standing reputation. The alliance buttons open a popup whose form and break callbacks change the
 * simulation's alliances. Those callbacks then call the stored callback, leaving the redraw to
 * whoever supplied it.
 */
using System;
using ZENVORIA.Data;
using UnityEngine;
using UnityEngine.Events;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI
{



public class SGFactionReputationWidget : MonoBehaviour
{
	private const string ENEMY_DEF_ID = "ConceptEnemy";

	private const string ALLIED_DEF_ID = "ConceptAllied";

	[Header("====== TMP Field References ======")]
	[SerializeField]
	private TMProWrapper.LocalizableText factionNameField;

	[SerializeField]
	private TMProWrapper.LocalizableText factionScoreField;

	[SerializeField]
	private TMProWrapper.LocalizableText factionScoreClassificationField;

	[Header("====== Fill Transform References ======")]
	[SerializeField]
	private SVGImporter.SVGImage NegativeFill;

	[SerializeField]
	private SVGImporter.SVGImage PositiveFill;

	[Header("====== Widget References ======")]
	[SerializeField]
	private SGReputationRatingIcon ReputationRatingWidget;

	[SerializeField]
	private UnityEngine.UI.Image factionIcon;

	[Header("====== Alliance Button ======")]
	[SerializeField]
	private GameObject AllianceButtonObject;

	[SerializeField]
	private HBSDOTweenButton MakeAllianceButton;

	[SerializeField]
	private HBSDOTweenButton BreakAllianceButton;

	[SerializeField]
	private GameObject EnemyObject;

	[SerializeField]
	private GameObject NoReputationOverlay;

	[Header("====== Tooltip Refs ======")]
	[SerializeField]
	private Tooltips.ZENVORIATooltipZENVORIAButton makeAllianceTooltip;

	[SerializeField]
	private Tooltips.ZENVORIATooltipZENVORIAButton alliedTooltip;

	[SerializeField]
	private Tooltips.ZENVORIATooltip enemyTooltip;

	private SimGameState simState;

	private FactionValue CurrentFaction;

	private FactionDef CurrentFactionDef;

	private bool HasFactionDef;

	private UnityAction refreshCB;

	[SerializeField]
	private Tooltips.ZENVORIATooltip TooltipReference;

	public void Init(SimGameState sim, FactionValue faction, UnityAction RefreshCallback = null, bool bIsAAR = false)
	{
		this.simState = sim;
		this.CurrentFaction = faction;
		this.CurrentFactionDef = this.simState.GetFactionDef(faction.Name);
		this.HasFactionDef = (this.CurrentFactionDef != null);
		if (this.ReputationRatingWidget != null)
		{
			this.ReputationRatingWidget.InitData(this.CurrentFaction, this.simState, true);
		}
		this.refreshCB = RefreshCallback;
		this.SetupTooltips();
		// With bIsAAR set, the widget stays undrawn until RefreshWidget or FillInContractChange is
		// called.
		if (!bIsAAR)
		{
			this.RefreshWidget();
		}
	}
	/// <summary>
	/// Scales a contract's change against the largest change one contract allows. The score field
	/// shows the raw change and the classification field is cleared. A positive change fills the
	/// positive side; zero or a loss fills the negative side.
	/// </summary>
	public void FillInContractChange(int repChange) {
		bool cannotGainReputation = !this.CurrentFaction.DoesGainReputation;
		if (this.HasFactionDef) {
			this.factionIcon.sprite = this.CurrentFactionDef.GetSprite();
			this.SetField(this.factionNameField, string.Format("{0}", this.CurrentFactionDef.Name));
			this.SetField(this.factionScoreField, string.Format("{0}", repChange));
			this.SetField(this.factionScoreClassificationField, "");
			if (this.TooltipReference != null) {
				Tooltips.ZENVORIATooltipStateData stateData = new Tooltips.ZENVORIATooltipStateData();
				stateData.SetObject(this.CurrentFactionDef);
				this.TooltipReference.SetDefaultStateData(stateData);
			}
		}
		if (cannotGainReputation) {
			this.SetNoReputationOverlay(true);
			this.SetField(this.factionScoreField, "");
			this.SetField(this.factionScoreClassificationField, "");
			if (this.NegativeFill != null && this.PositiveFill != null) {
				this.NegativeFill.fillAmount = 0.0f;
				this.PositiveFill.fillAmount = 0.0f;
			}
		} else {
			this.SetNoReputationOverlay(false);
			this.NegativeFill.fillAmount = 0.0f;
			this.PositiveFill.fillAmount = 0.0f;
			// The share is clamped to 0..1 on either side, so a change beyond the per-contract
			// maximum shows a full fill.
			float changeShare = repChange / this.simState.Constants.Finances.MaxReputationChangeOnAContract;
			if (repChange > 0) {
				this.PositiveFill.fillAmount = Mathf.Clamp(changeShare, 0.0f, 1f);
				this.NegativeFill.fillAmount = 0.0f;
			} else {
				// Negating turns a loss into a positive share, and a change of zero leaves the
				// negative fill empty.
				changeShare *= -1f;
				this.NegativeFill.fillAmount = Mathf.Clamp(changeShare, 0.0f, 1f);
				this.PositiveFill.fillAmount = 0.0f;
			}
			this.ReputationRatingWidget.RefreshRepLevel();
		}
	}
	public void RefreshWidget()
	{
		// A faction that cannot gain reputation gets the overlay, blank score fields and empty
		// fills, and its alliance buttons are not updated.
		bool cannotGainReputation = !this.CurrentFaction.DoesGainReputation;
		if (this.ReputationRatingWidget != null)
		{
			this.ReputationRatingWidget.RefreshRepLevel();
		}
		if (this.HasFactionDef)
		{
			this.SetField(this.factionNameField, string.Format("{0}", this.CurrentFactionDef.Name));
			if (this.factionIcon != null)
			{
				this.factionIcon.sprite = this.CurrentFactionDef.GetSprite();
			}
			if (this.TooltipReference != null)
			{
				Tooltips.ZENVORIATooltipStateData stateData = new Tooltips.ZENVORIATooltipStateData();
				stateData.SetObject(this.CurrentFactionDef);
				this.TooltipReference.SetDefaultStateData(stateData);
			}
		}
		if (cannotGainReputation)
		{
			this.SetNoReputationOverlay(true);
			this.SetField(this.factionScoreField, "");
			this.SetField(this.factionScoreClassificationField, "");
			if (this.NegativeFill != null && this.PositiveFill != null)
			{
				this.NegativeFill.fillAmount = 0f;
				this.PositiveFill.fillAmount = 0f;
			}
		}
		else
		{
			this.SetNoReputationOverlay(false);
			// The score field shows the raw number and the classification field shows the tier
			// enum's name.
			float rawReputation = this.simState.GetRawReputation(this.CurrentFaction);
			SimGameReputation reputation = this.simState.GetReputation(rawReputation);
			this.SetField(this.factionScoreField, rawReputation.ToString());
			this.SetField(this.factionScoreClassificationField, reputation.ToString());
			if (this.NegativeFill != null && this.PositiveFill != null)
			{
				this.NegativeFill.fillAmount = 0f;
				this.PositiveFill.fillAmount = 0f;
				// The share is the absolute raw value over the story maximum and is not clamped.
				// For example, raw -30 with a maximum of 100 gives a 0.3 negative fill. Zero falls
				// to the negative side as an empty fill.
				float reputationShare = Mathf.Abs(rawReputation / this.simState.Constants.Story.MaxReputation);
				if (rawReputation > 0f)
				{
					this.PositiveFill.fillAmount = reputationShare;
				}
				else
				{
					this.NegativeFill.fillAmount = reputationShare;
				}
			}
			this.RefreshButtonState();
		}
		// Tooltips are rebuilt after every redraw, so the disabled alliance text picks up the
		// current cooldown.
		this.SetupTooltips();
	}

	/// <summary>
	/// Ally wins over enemy. An ally sees an enabled break button, an enemy sees the enemy marker,
	/// and any other faction sees the make button, enabled only when the simulation says it can be
	/// allied.
	/// </summary>
	public void RefreshButtonState()
	{
		bool isAlly = this.simState.IsFactionAlly(this.CurrentFaction, null);
		bool isEnemy = this.simState.IsFactionEnemy(this.CurrentFaction, null);
		if (this.CurrentFaction.CanAlly)
		{
			if (this.AllianceButtonObject != null)
			{
				this.AllianceButtonObject.SetActive(true);
				if (isAlly)
				{
					this.BreakAllianceButton.gameObject.SetActive(true);
					this.BreakAllianceButton.SetState(ButtonState.Enabled, false);
					this.EnemyObject.SetActive(false);
					this.MakeAllianceButton.gameObject.SetActive(false);
				}
				else if (isEnemy)
				{
					this.MakeAllianceButton.gameObject.SetActive(false);
					this.EnemyObject.SetActive(true);
					this.BreakAllianceButton.gameObject.SetActive(false);
				}
				else
				{
					this.MakeAllianceButton.gameObject.SetActive(true);
					this.EnemyObject.SetActive(false);
					this.BreakAllianceButton.gameObject.SetActive(false);
					if (this.simState.CanFactionBeAllied(this.CurrentFaction))
					{
						this.MakeAllianceButton.SetState(ButtonState.Enabled, false);
					}
					else
					{
						this.MakeAllianceButton.SetState(ButtonState.Disabled, false);
					}
				}
			}
		}
		else
		{
			// A faction that can never ally hides the whole alliance group.
			this.AllianceButtonObject.SetActive(false);
		}
		this.SetupTooltips();
	}

	/// <summary>
	/// Both button names open the same popup with the same data and both callbacks, so the action
	/// taken depends on which callback the popup calls. Any other name does nothing.
	/// </summary>
	public void ReceiveButtonPress(string button)
	{
		if(button == "MakeAlliance")
		{
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_AllyReputationInfoPopup>("", true).SetData(simState, CurrentFaction, OnFormAlliance, null, OnBreakAlliance);
		}
		else if (button == "BreakAlliance")
		{
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_AllyReputationInfoPopup>("", true).SetData(simState, CurrentFaction, OnFormAlliance, null, OnBreakAlliance);
		}
	}

	/// <summary>
	/// The widget does not redraw itself here; the display only updates if the owner passed a
	/// refresh callback to Init.
	/// </summary>
	public void OnFormAlliance()
	{
		this.simState.AddAllyFaction(this.CurrentFaction, true);
		if (this.refreshCB != null)
		{
			this.refreshCB();
		}
	}

	public void OnBreakAlliance()
	{
		this.simState.RemoveAllyFaction(this.CurrentFaction);
		if (this.refreshCB != null)
		{
			this.refreshCB ();
		}
	}

	private void SetNoReputationOverlay(bool active)
	{
		if (this.NoReputationOverlay != null)
		{
			this.NoReputationOverlay.SetActive(active);
		}
	}

	private void SetField(TMProWrapper.LocalizableText field, string newText)
	{
		if (field != null)
		{
			field.SetText(newText, new object[0]);
		}
	}

	/// <summary>
	/// The allied and enemy tooltips are filled only when their description defs exist in the data
	/// manager. The make-alliance tooltip gets a fixed description for the highlighted state and a
	/// reason for the disabled state.
	/// </summary>
	private void SetupTooltips()
	{
		if (this.alliedTooltip != null && ((IDataItemStore<string>) this.simState.DataManager.BaseDescriptionDefs).Exists("ConceptAllied"))
		{
			BaseDescriptionDef alliedConcept = this.simState.DataManager.BaseDescriptionDefs.Get("ConceptAllied");
			this.alliedTooltip.SetStateDataForButtonState(ButtonState.Highlighted, TooltipUtilities.GetStateDataFromObject(alliedConcept));
		}
		if (this.enemyTooltip != null && ((IDataItemStore<string>) this.simState.DataManager.BaseDescriptionDefs).Exists("ConceptEnemy"))
		{
			BaseDescriptionDef enemyConcept = this.simState.DataManager.BaseDescriptionDefs.Get("ConceptEnemy");
			this.enemyTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(enemyConcept));
		}
		if (this.makeAllianceTooltip != null)
		{
			BaseDescriptionDef o = new BaseDescriptionDef("MakeAllianceDef", "Make Faction Alliance", "Make an alliance with this faction to reap the benefits.", "");
			this.makeAllianceTooltip.SetStateDataForButtonState(ButtonState.Highlighted, TooltipUtilities.GetStateDataFromObject(o));
			Localize.Text text = new Localize.Text();
			int allianceBrokenCooldown = this.simState.GetAllianceBrokenCooldown(this.CurrentFaction);
			// A positive cooldown gives text such as "3 days until Alliance can be made after
			// broken"; zero or less falls back to the low reputation message.
			if (allianceBrokenCooldown > 0)
			{
				text = new Localize.Text("{0} days until Alliance can be made after broken", new object[]
				{
					allianceBrokenCooldown
				});
			}
			else
			{
				text = new Localize.Text("Unable to Ally with Faction right now due to low or negative reputation.", new object[0]);
			}
			BaseDescriptionDef o2 = new BaseDescriptionDef("CannotAlly", "Cannot Ally", text.ToString(true), "");
			this.makeAllianceTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetStateDataFromObject(o2));
		}
	}

	/// <summary>
	/// Clears the icon's sprite reference when the widget is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		this.factionIcon.sprite = null;
	}

}
}
