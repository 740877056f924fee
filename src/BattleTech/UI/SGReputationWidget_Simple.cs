/*
 * Shows a compact faction row with an icon, a name and a signed reputation change, and leaves the
 * bar to a SGFactionReputationBarAndIcons. Init hands the bar the same change and bIsAAR, then
 * calls RefreshWidget. RefreshWidget redraws the bar whenever a faction def exists, so the bar's
 * skipped drawing in after-action mode does not stay skipped here.
 */
using UnityEngine;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI
{



public class SGReputationWidget_Simple : MonoBehaviour
{

	private bool canHaveReputation = true;

	[Header("====== Widget References ======")]
	[SerializeField]
	private SGFactionReputationBarAndIcons RepBar;

	[Header("====== Fields ======")]
	[SerializeField]
	private UnityEngine.UI.Image factionIcon;
	[SerializeField]
	private TMProWrapper.LocalizableText titleText;
	[SerializeField]
	private TMProWrapper.LocalizableText valueChangeText;
	[SerializeField]
	private UIColorRefTracker valueChangeColor;

	private SimGameState simState;
	private FactionValue CurrentFaction;
	private FactionDef CurrentFactionDef;
	private int repChange;

	private bool HasFactionDef;

	[SerializeField]
	private Tooltips.ZENVORIATooltip factionTooltipRef;
	public void Init(SimGameState sim, FactionValue faction, int theRepChange = 0, bool bIsAAR = false)
	{
		this.simState = sim;
		this.CurrentFaction = faction;
		this.CurrentFactionDef = this.simState.GetFactionDef(faction.Name);
		this.HasFactionDef = (this.CurrentFactionDef != null);
		this.canHaveReputation = this.CurrentFaction.DoesGainReputation;
		this.repChange = theRepChange;
		this.RepBar.Init(sim, faction, this.repChange, bIsAAR);
		this.RefreshWidget();
	}

	/// <summary>
	/// Moves only the bar's end; the stored change and the change text keep the value given to
	/// Init.
	/// </summary>
	public void AdjustRepChange(int newRepChange)
	{
		this.RepBar.UpdateRepChange(newRepChange);
	}

	public void RefreshWidget()
	{
		// Without a faction def, the tooltip, icon, title and bar are left as they were.
		if (this.HasFactionDef)
		{
			if (this.factionTooltipRef != null)
			{
				this.factionTooltipRef.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(this.CurrentFactionDef));
			}
			this.factionIcon.sprite = this.CurrentFactionDef.GetSprite();
			this.titleText.SetText(this.CurrentFactionDef.Name, new object[0]);
			this.RepBar.RefreshWidget();
		}

		// A loss shows in red as, for example, "-5", a gain shows in white as "+5", and zero shows
		// empty text. A faction that cannot gain reputation hides the text entirely.
		if (this.valueChangeText != null)
		{
			if (this.canHaveReputation)
			{
				this.valueChangeText.gameObject.SetActive(true);
				if (this.repChange < 0)
				{
					this.valueChangeText.SetText("{0}", new object[]
					{
						this.repChange
					});
					this.valueChangeColor.SetUIColor(UIColor.Red);
				}
				else if (this.repChange > 0)
				{
					this.valueChangeText.SetText("+{0}", new object[]
					{
						this.repChange
					});
					this.valueChangeColor.SetUIColor(UIColor.White);
				}
				else
				{
					this.valueChangeText.SetText("", new object[0]);
				}
			}
			else
			{
				this.valueChangeText.SetText("", new object[0]);
				this.valueChangeText.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clears the icon's sprite reference when the row is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		this.factionIcon.sprite = null;
	}

}
}
