/*
 * Draws one faction's reputation bar from three fill layers and two rating icons, previewing a
 * move from a start value to an end value. Init and UpdateData read the faction's raw reputation
 * as the start and add the requested change to get the end. UpdateRepChange and RefreshWidget
 * reuse the stored start. FillInFactionBarAndIcon picks fills and icon alphas from the direction
 * of the change and whether it leaves the current tier. UpdateData, UpdateRepChange and
 * RefreshWidget use the simulation stored by Init, so Init must run first.
 */
using ZENVORIA;
using ZENVORIA.Util;
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{


public class SGFactionReputationBarAndIcons : MonoBehaviour
{

	/// <summary>
	/// Mirrors the faction's DoesGainReputation. When false, the bar shows only the current value
	/// and the overlay is shown.
	/// </summary>
	private bool canHaveReputation = true;

	private const float FULL_ALPHA = 1f;

	private const float LESS_ALPHA = 0.2f;

	[Header("====== Fill Transform References ======")]
	[SerializeField]
	private SVGImage NegativeFill;

	[SerializeField]
	private SVGImage PositiveFill;

	[SerializeField]
	private SVGImage CurrentFill;

	[Header("====== Widget References ======")]
	[SerializeField]
	private SGReputationRatingIcon CurrentReputationRating;

	[SerializeField]
	private SGReputationRatingIcon NextReputationRating;

	[SerializeField]
	private GameObject NoReputationOverlay;

	private SimGameState simState;

	private FactionValue CurrentFaction;

	private FactionDef CurrentFactionDef;

	private bool HasFactionDef;

	private int startRep;

	private int endRep;

	/// <summary>
	/// With bIsAAR true, the range is stored but nothing is drawn until RefreshWidget or another
	/// update runs.
	/// </summary>
	public void Init(SimGameState sim, FactionValue faction, int repChange = 0, bool bIsAAR = false)
	{
		this.simState = sim;
		this.CurrentFaction = faction;
		this.CurrentFactionDef = this.simState.GetFactionDef(faction.Name);
		this.HasFactionDef = (this.CurrentFactionDef != null);
		this.canHaveReputation = this.CurrentFaction.DoesGainReputation;
		this.NoReputationOverlay.SetActive(!this.canHaveReputation);
		if (this.CurrentReputationRating != null)
		{
			this.CurrentReputationRating.InitData(this.CurrentFaction, this.simState, true);
		}
		if (this.NextReputationRating != null)
		{
			this.NextReputationRating.InitData(this.CurrentFaction, this.simState, true);
		}
		this.startRep = this.simState.GetRawReputation(this.CurrentFaction);
		this.endRep = this.startRep + repChange;
		if (!bIsAAR)
		{
			this.FillInFactionBarAndIcon(this.startRep, this.endRep);
		}
	}

	public void UpdateData(FactionValue faction, int repChange = 0) {
		this.CurrentFaction = faction;
		this.CurrentFactionDef = this.simState.GetFactionDef(faction.Name);
		this.HasFactionDef = (this.CurrentFactionDef != null);
		this.canHaveReputation = this.CurrentFaction.DoesGainReputation;
		this.NoReputationOverlay.SetActive(!this.canHaveReputation);
		this.startRep = this.simState.GetRawReputation(this.CurrentFaction);
		this.endRep = this.startRep + repChange;
		this.FillInFactionBarAndIcon(this.startRep, this.endRep);
	}

	public void UpdateRepChange(int newRepChange)
	{
		// Only the end moves and the start read earlier stays, so repeated calls replace the
		// change rather than add to it.
		this.endRep = this.startRep + newRepChange;
		this.FillInFactionBarAndIcon(this.startRep, this.startRep + newRepChange);
	}

	public void FillInFactionBarAndIcon(int startRep, int endRep)
	{
		// The icons follow the faction's current tier as read from the simulation, not the tier of
		// endRep.
		this.UpdateRepLevelIcons();
		bool crossesBoundary = this.DoesCrossReputationBoundary(startRep, endRep);
		float startPercentage = this.simState.GetReputationPercentage(startRep);
		float endPercentage = this.simState.GetReputationPercentage(endRep);
		this.NegativeFill.gameObject.SetActive(true);
		this.PositiveFill.gameObject.SetActive(true);
		this.CurrentFill.gameObject.SetActive(true);
		// With no change, or a faction that cannot gain reputation, only the current fill shows
		// the start value and the next icon is dimmed to 0.2.
		if (startRep == endRep || !this.canHaveReputation)
		{
			this.NegativeFill.fillAmount = 0f;
			this.PositiveFill.fillAmount = 0f;
			this.CurrentFill.fillAmount = startPercentage;
			this.CurrentReputationRating.SetAlpha(1f);
			this.NextReputationRating.SetAlpha(0.2f);
		}
		else if (startRep < endRep)
		{
			// A gain that reaches a new tier fills the positive layer completely and brightens the
			// next icon instead of the current one.
			if (crossesBoundary)
			{
				this.CurrentFill.fillAmount = startPercentage;
				this.PositiveFill.fillAmount = 1f;
				this.NegativeFill.fillAmount = 0f;
				this.CurrentReputationRating.SetAlpha(0.2f);
				this.NextReputationRating.SetAlpha(1f);
			}
			else
			{
				// A gain within the tier draws the current fill at the start value and the
				// positive fill out to the end value.
				this.CurrentFill.fillAmount = startPercentage;
				this.PositiveFill.fillAmount = endPercentage;
				this.NegativeFill.fillAmount = 0f;
				this.CurrentReputationRating.SetAlpha(1f);
				this.NextReputationRating.SetAlpha(0.2f);
			}
		}
		else if (crossesBoundary)
		{
			// A loss that drops a tier empties the current and positive fills, shows the start
			// value on the negative fill and dims both icons.
			this.CurrentFill.fillAmount = 0f;
			this.PositiveFill.fillAmount = 0f;
			this.NegativeFill.fillAmount = startPercentage;
			this.CurrentReputationRating.SetAlpha(0.2f);
			this.NextReputationRating.SetAlpha(0.2f);
		}
		else
		{
			// A loss within the tier draws the current fill at the lower end value, with the
			// negative fill at the start value.
			this.CurrentFill.fillAmount = endPercentage;
			this.PositiveFill.fillAmount = 0f;
			this.NegativeFill.fillAmount = startPercentage;
			this.CurrentReputationRating.SetAlpha(1f);
			this.NextReputationRating.SetAlpha(0.2f);
		}
	}

	public void UpdateRepLevelIcons()
	{
		// The next icon shows one tier above the current one. HONORED shows itself on both icons
		// because this switch has no tier above it. Any other value returns before the ally or
		// enemy marking.
		switch (this.simState.GetReputation(this.CurrentFaction))
		{
		case SimGameReputation.LOATHED:
			this.CurrentReputationRating.SetFactionRepLevel(SimGameReputation.LOATHED, false, false);
			this.NextReputationRating.SetFactionRepLevel(SimGameReputation.HATED, false, false);
			break;
		case SimGameReputation.HATED:
			this.CurrentReputationRating.SetFactionRepLevel(SimGameReputation.HATED, false, false);
			this.NextReputationRating.SetFactionRepLevel(SimGameReputation.DISLIKED, false, false);
			break;
		case SimGameReputation.DISLIKED:
			this.CurrentReputationRating.SetFactionRepLevel(SimGameReputation.DISLIKED, false, false);
			this.NextReputationRating.SetFactionRepLevel(SimGameReputation.INDIFFERENT, false, false);
			break;
		case SimGameReputation.INDIFFERENT:
			this.CurrentReputationRating.SetFactionRepLevel(SimGameReputation.INDIFFERENT, false, false);
			this.NextReputationRating.SetFactionRepLevel(SimGameReputation.LIKED, false, false);
			break;
		case SimGameReputation.LIKED:
			this.CurrentReputationRating.SetFactionRepLevel(SimGameReputation.LIKED, false, false);
			this.NextReputationRating.SetFactionRepLevel(SimGameReputation.FRIENDLY, false, false);
			break;
		case SimGameReputation.FRIENDLY:
			this.CurrentReputationRating.SetFactionRepLevel(SimGameReputation.FRIENDLY, false, false);
			this.NextReputationRating.SetFactionRepLevel(SimGameReputation.HONORED, false, false);
			break;
		case SimGameReputation.HONORED:
			this.CurrentReputationRating.SetFactionRepLevel(SimGameReputation.HONORED, false, false);
			this.NextReputationRating.SetFactionRepLevel(SimGameReputation.HONORED, false, false);
			break;
		default:
			return;
		}
		// The ally check comes first, so a faction reported as both ally and enemy is marked
		// allied.
		if (this.simState.IsFactionAlly(this.CurrentFaction, null))
		{
			this.CurrentReputationRating.SetIconAsAllied();
			this.NextReputationRating.SetIconAsAllied();
		}
		else if (this.simState.IsFactionEnemy(this.CurrentFaction, null))
		{
			this.CurrentReputationRating.SetIconAsEnemy();
			this.NextReputationRating.SetIconAsEnemy();
		}
	}

	public bool DoesCrossReputationBoundary(int startRep, int endRep)
	{
		// Equal values return false before any lookup. Otherwise both values go through the
		// simulation's tier lookup, and a differing tier counts as a crossing in either direction.
		if (startRep == endRep)
		{
			return false;
		}
		SimGameReputation startReputation = this.simState.GetReputation((float)startRep);
		SimGameReputation endReputation = this.simState.GetReputation((float)endRep);
		return startReputation != endReputation;
	}

	/// <summary>
	/// Redraws from the stored start and end; this is the path that draws the bar after an Init
	/// that skipped drawing.
	/// </summary>
	public void RefreshWidget()
	{
		this.FillInFactionBarAndIcon(this.startRep, this.endRep);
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

	private void OnDestroy()
	{
	}

}
}
