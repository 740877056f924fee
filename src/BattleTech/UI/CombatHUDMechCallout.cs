/*
 * Shows a compact callout for one combat actor: armor and structure pip bars, a heat fill for
 * mechs, player or enemy heraldry, a hostility tint and a name whose detail depends on visibility.
 * Assigning DisplayedActor stores the actor and redraws everything through RefreshInfo at once.
 * Init must run first, because RefreshInfo reads heatFill and, through HostilityMatrix, the HUD.
 * Health bars and heat are hidden for actors that are not friendly to the local player, unless the
 * local team sees them with full line of sight or they are forced visible.
 */
using DG.Tweening;
using ZENVORIA;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI;

public class CombatHUDMechCallout : HBSDOTweenButton
{
	public GameObject HealthBarsParentObject;

	public CombatHUDLifeBarPips ArmorBar;

	public CombatHUDLifeBarPips StructureBar;

	public GameObject HeatFillHolder;

	/// <summary>
	/// First Image found under HeatFillHolder, inactive children included; its fillAmount shows the
	/// mech's heat ratio from 0 to 1.
	/// </summary>
	private Image heatFill;

	public TMProWrapper.LocalizableText NameText;

	public SVGImage HeraldryImagePlayer;

	public SVGImage HeraldryImageEnemy;

	/// <summary>
	/// SetHostilityColor recolors every element here with one color; with the empty default nothing
	/// is tinted.
	/// </summary>
	public SVGImage[] HostilityColorElements = new SVGImage[0];

	private AbstractActor displayedActor;

	public Vector3 StatusStackTooltipOffset = new Vector3(0f, -60f, 0f);

	private CombatHUD HUD { get; set; }

	/// <summary>
	/// Reads through HUD, so it throws if used before Init has stored the HUD.
	/// </summary>
	private HostilityMatrix HostilityMatrix => HUD.Combat.HostilityMatrix;

	public AbstractActor DisplayedActor
	{
		get
		{
			return displayedActor;
		}
		// Redraws even when the same actor is assigned again; a null actor is stored, but
		// RefreshInfo then returns early and the old visuals stay on screen.
		set
		{
			displayedActor = value;
			RefreshInfo();
		}
	}

	public void Init(CombatHUD HUD)
	{
		heatFill = HeatFillHolder.GetComponentInChildren<Image>(includeInactive: true);
		ArmorBar.Init(HUD);
		StructureBar.Init(HUD);
		this.HUD = HUD;
	}

	/// <summary>
	/// Friendly actors always show details; any other actor needs LOSFull from the local team or
	/// IsForcedVisible. For example, an enemy seen at a lower level and not forced visible gets
	/// false.
	/// </summary>
	private bool ShouldShowDetails
	{
		get
		{
			if (!HostilityMatrix.IsLocalPlayerFriendly(displayedActor.team) && HUD.Combat.LocalPlayerTeam.VisibilityToTarget(displayedActor) != VisibilityLevel.LOSFull)
			{
				return DisplayedActor.IsForcedVisible;
			}
			return true;
		}
	}

	private void RefreshInfo()
	{
		if (displayedActor == null)
		{
			return;
		}
		// The bars are fed on every refresh; visibility only decides below whether their parent is
		// shown.
		ArmorBar.ShowNewSummary(displayedActor.SummaryArmorCurrent, displayedActor.SummaryArmorMax, false);
		StructureBar.ShowNewSummary(displayedActor.SummaryStructureCurrent, displayedActor.SummaryStructureMax, displayedActor.IsAnyStructureExposed);
		if (ShouldShowDetails)
		{
			if (!HealthBarsParentObject.activeSelf)
			{
				HealthBarsParentObject.SetActive(value: true);
			}
		}
		else if (HealthBarsParentObject.activeSelf)
		{
			HealthBarsParentObject.SetActive(value: false);
		}
		// Heat is shown only for mechs whose details are visible; any other actor hides the
		// holder.
		if (displayedActor.UnitType == UnitType.Mech && ShouldShowDetails)
		{
			heatFill.fillAmount = ((Mech)displayedActor).CurrentHeatAsRatio;
			if (!HeatFillHolder.gameObject.activeSelf)
			{
				HeatFillHolder.gameObject.SetActive(value: true);
			}
		}
		else if (HeatFillHolder.gameObject.activeSelf)
		{
			HeatFillHolder.gameObject.SetActive(value: false);
		}
		if (HostilityMatrix.IsLocalPlayerFriendly(displayedActor.team))
		{
			HeraldryImageEnemy.gameObject.SetActive(value: false);
			HeraldryImagePlayer.gameObject.SetActive(value: true);
		}
		else
		{
			HeraldryImageEnemy.gameObject.SetActive(value: true);
			HeraldryImagePlayer.gameObject.SetActive(value: false);
		}
		// The GUID test gives the local team the friendly color before its hostility is even
		// looked at.
		SetHostilityColor(displayedActor.team.GUID == HUD.Combat.LocalPlayerTeamGuid, HostilityMatrix.GetHostilityOfLocalPlayer(displayedActor.team));
		// Player-controlled teams and forced-visible actors count as fully visible; for anyone
		// else the local team's real visibility decides how much of the name is revealed.
		VisibilityLevel visibilityLevel = ((!displayedActor.team.PlayerControlsTeam && !displayedActor.IsForcedVisible) ? displayedActor.Combat.LocalPlayerTeam.VisibilityToTarget(displayedActor) : VisibilityLevel.LOSFull);
		NameText.SetText(DisplayedActor.GetActorInfoFromVisLevel(visibilityLevel));
	}

	private void SetHostilityColor(bool isLocalPlayerTeam, Hostility hostility)
	{
		// Enemy color is the default: the local team gets the friendly color, FRIENDLY the allied
		// one, NEUTRAL the neutral one, and any other hostility keeps the enemy color.
		Color color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EnemyUI.color;
		if (isLocalPlayerTeam)
		{
			color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.color;
		}
		else
		{
			switch (hostility)
			{
			case Hostility.FRIENDLY:
				color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.AlliedUI.color;
				break;
			case Hostility.NEUTRAL:
				color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.NeutralUI.color;
				break;
			}
		}
		for (int i = 0; i < HostilityColorElements.Length; i++)
		{
			HostilityColorElements[i].color = color;
		}
	}
}
