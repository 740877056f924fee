/*
 * Colors one combat HUD phase flag and sets its number for a single actor, depending on whether
 * that actor's initiative phase is past, current or future. Init must run first, because Combat
 * and the HostilityMatrix shortcut are read through it. Set DisplayedActor before calling
 * RefreshInfo. RefreshInfo chooses the flag text from the turn mode and the actor's visibility. It
 * then hands off to one of three Indicate methods, which take their fill, outline and text colors
 * from the UIManager look-and-color constants.
 */
using BattleTech;
using DG.Tweening;
using ZENVORIA;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI;

public class CombatHUDPhaseDisplay : MonoBehaviour
{
	public SVGImage FlagFillImage;

	public TMProWrapper.LocalizableText NumText;

	public SVGImage FlagOutline;

	public CombatGameState Combat { get; private set; }

	public CombatHUD HUD { get; private set; }

	public AbstractActor DisplayedActor { get; set; }

	/// <summary>
	/// Reads through Combat, so it works only after Init has set Combat.
	/// </summary>
	private HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;

	public void Init(CombatGameState Combat, CombatHUD HUD)
	{
		this.Combat = Combat;
		this.HUD = HUD;
	}

	public void RefreshInfo()
	{
		// With no actor set, RefreshInfo leaves the text and colors as they were.
		if (DisplayedActor != null)
		{
			// Friendly or forced-visible actors count as fully visible without asking the team;
			// all others use the local player team's visibility to the actor.
			VisibilityLevel visibilityLevel = ((HostilityMatrix.IsLocalPlayerFriendly(DisplayedActor.team) || DisplayedActor.IsForcedVisible) ? VisibilityLevel.LOSFull : Combat.LocalPlayerTeam.VisibilityToTarget(DisplayedActor));
			// In non-interleaved turns the number is blanked. In interleaved turns the initiative
			// is shown only at full visibility, and otherwise it is masked with "?".
			if (!Combat.TurnDirector.IsInterleaved)
			{
				NumText.SetText("");
			}
			else if (visibilityLevel == VisibilityLevel.LOSFull)
			{
				NumText.SetText(DisplayedActor.InitiativeAsString);
			}
			else
			{
				NumText.SetText("?");
			}
			CombatHUDPhaseTrack.Temporality temporalityForPhase = CombatHUDPhaseTrack.GetTemporalityForPhase(Combat, DisplayedActor.Initiative);
			if (temporalityForPhase == CombatHUDPhaseTrack.Temporality.Past)
			{
				IndicatePastPhase();
				return;
			}
			if (temporalityForPhase == CombatHUDPhaseTrack.Temporality.Current)
			{
				// An actor that has already activated in the current phase is drawn as past, so
				// finished units look done before the phase ends.
				if (DisplayedActor.HasActivatedThisRound)
				{
					IndicatePastPhase();
					return;
				}
				Hostility hostility = HostilityMatrix.GetHostility(DisplayedActor.team, Combat.LocalPlayerTeam);
				// isPlayer is true only for the local player's own team; that team keeps the plain
				// current fill.
				IndicateCurrentPhase(DisplayedActor.team == Combat.LocalPlayerTeam, hostility);
				return;
			}
			IndicateFuturePhase();
		}
	}

	public void IndicatePastPhase()
	{
		FlagFillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastFill.color;
		FlagOutline.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastOutline.color;
		NumText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastText.color;
	}

	/// <summary>
	/// Enemies get the enemy UI color outright. Other teams get the current-phase fill, tinted for
	/// allies or neutrals by multiplying colors component by component. For example, a white fill
	/// (1,1,1,1) times an allied color (0.4,0.8,1,1) gives (0.4,0.8,1,1).
	/// </summary>
	public void IndicateCurrentPhase(bool isPlayer, Hostility hostility)
	{
		if (hostility == Hostility.ENEMY)
		{
			FlagFillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EnemyUI.color;
		}
		else
		{
			Color color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentFill.color;
			if (!isPlayer)
			{
				if (hostility == Hostility.FRIENDLY)
				{
					color *= LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.AlliedUI.color;
				}
				else if (hostility == Hostility.NEUTRAL)
				{
					color *= LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.NeutralUI.color;
				}
			}
			FlagFillImage.color = color;
		}
		// Outline and text use the current-phase colors whatever the hostility; only the fill
		// tells factions apart.
		FlagOutline.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentOutline.color;
		NumText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentText.color;
	}

	/// <summary>
	/// Used for actors whose phase has not yet come up this round.
	/// </summary>
	public void IndicateFuturePhase()
	{
		FlagFillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureFill.color;
		FlagOutline.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureOutline.color;
		NumText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureText.color;
	}
}
