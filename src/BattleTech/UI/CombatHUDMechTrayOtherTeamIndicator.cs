/*
 * Shows a banner for the team whose turn it is, with the team logo, a text and two cross images
 * tinted by the team's relation to the local player. Assigning DisplayedTeam acts only on a
 * change, passing the team to the logo and calling RefreshInfo. Init must run before that, since
 * RefreshInfo reads the HUD.
 */
using DG.Tweening;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI;

public class CombatHUDMechTrayOtherTeamIndicator : MonoBehaviour
{
	[SerializeField]
	public CombatHUDTeamLogoDisplay teamLogo;

	[SerializeField]
	public TMProWrapper.LocalizableText teamNameText;

	[SerializeField]
	public UIColorRefTracker textColor;

	[SerializeField]
	public UIColorRefTracker rCrossColor;

	[SerializeField]
	public UIColorRefTracker lCrossColor;

	private Team displayedTeam;

	private CombatHUD HUD { get; set; }

	public Team DisplayedTeam
	{
		get
		{
			return displayedTeam;
		}
		set
		{
			// Assigning the team already shown does nothing, so the banner is not redrawn.
			if (displayedTeam != value)
			{
				displayedTeam = value;
				teamLogo.DisplayedTeam = displayedTeam;
				RefreshInfo();
			}
		}
	}

	public void Init(CombatHUD HUD)
	{
		this.HUD = HUD;
		teamLogo.Init(HUD);
	}

	public void RefreshInfo()
	{
		// With no team the text and colors keep what they last showed.
		if (displayedTeam == null)
		{
			return;
		}
		// This branch sets no text, so teamNameText keeps whatever it held before.
		if (displayedTeam.IsLocalPlayer)
		{
			textColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.UIColor);
			rCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.UIColor);
			lCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.UIColor);
		}
		else if (HUD.Combat.HostilityMatrix.IsLocalPlayerFriendly(displayedTeam))
		{
			teamNameText.SetText("Ally Turn");
			// The text uses the friendly color in every branch; only the two crosses change with
			// the relation.
			textColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.UIColor);
			rCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.AlliedUI.UIColor);
			lCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.AlliedUI.UIColor);
		}
		else if (HUD.Combat.HostilityMatrix.IsLocalPlayerNeutral(displayedTeam))
		{
			teamNameText.SetText("Neutral Turn");
			textColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.UIColor);
			rCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.NeutralUI.UIColor);
			lCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.NeutralUI.UIColor);
		}
		else
		{
			// Any team that is neither local, friendly nor neutral is shown as an enemy.
			teamNameText.SetText("Enemy Turn");
			textColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.UIColor);
			rCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EnemyUI.UIColor);
			lCrossColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EnemyUI.UIColor);
		}
		// The logo is refreshed after the colors, whichever branch ran.
		teamLogo.RefreshInfo();
	}
}
