/*
 * Fills a panel with a flashpoint's employer faction and its current star system: names, planet
 * and faction images, tooltips, a difficulty rating and a reputation bar. Init caches the employer
 * faction and its FactionDef from the sim state, then calls RefreshWidget. RefreshWidget can be
 * called again later to redraw from the same cached values. The planet image is chosen from the
 * system's tags and can be set later by a load request callback.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI;

public class SGFlashpointEmployerInfoPanel : MonoBehaviour
{
	[Header("====== Text Fields ======")]
	[SerializeField]
	private LocalizableText systemNameText;

	[SerializeField]
	private LocalizableText employerFactionNameText;

	[Header("====== Images ======")]
	[SerializeField]
	private Image planetImage;

	[SerializeField]
	private Image factionImage;

	[Header("====== Widget References ======")]
	[SerializeField]
	private SGFactionReputationBarAndIcons repBar;

	[SerializeField]
	private SGDifficultyIndicatorWidget difficultyWidget;

	[Header("====== Tooltip References ======")]
	[SerializeField]
	private ZENVORIATooltip planetTooltip;

	[SerializeField]
	private ZENVORIATooltip factionTooltip;

	private Flashpoint theFlashpoint;

	private SimGameState simState;

	private FactionValue EmployerFaction;

	private FactionDef EmployerFactionDef;

	private bool HasFactionDef;

	public void Init(SimGameState sim, Flashpoint theFlashpoint)
	{
		simState = sim;
		this.theFlashpoint = theFlashpoint;
		EmployerFaction = theFlashpoint.EmployerValue;
		// The FactionDef is looked up by the faction's Name.
		EmployerFactionDef = simState.GetFactionDef(EmployerFaction.Name);
		HasFactionDef = EmployerFactionDef != null;
		if (repBar != null)
		{
			repBar.Init(sim, EmployerFaction, 0);
		}
		RefreshWidget();
	}

	/// <summary>
	/// Reads EmployerFactionDef and theFlashpoint.CurSystem directly, so it expects Init to have
	/// found a FactionDef and the flashpoint to have a current system.
	/// </summary>
	public void RefreshWidget()
	{
		_ = EmployerFaction.DoesGainReputation;
		employerFactionNameText.SetText(EmployerFactionDef.Name);
		if (theFlashpoint != null && theFlashpoint.CurSystem != null)
		{
			SetPlanetImage();
		}
		systemNameText.SetText(theFlashpoint.CurSystem.Name);
		if (planetTooltip != null)
		{
			planetTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(theFlashpoint.CurSystem));
		}
		factionImage.sprite = EmployerFactionDef.GetSprite();
		if (factionTooltip != null)
		{
			factionTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(EmployerFactionDef));
		}
		if (difficultyWidget != null && theFlashpoint != null && theFlashpoint.Def != null)
		{
			difficultyWidget.SetDifficulty(theFlashpoint.Def.Difficulty);
		}
		if (repBar != null)
		{
			repBar.UpdateData(EmployerFaction);
		}
	}

	/// <summary>
	/// The image id is "planet_climate_" followed by the enum name of the planet type. The type
	/// comes from the first tag that GetPlanetTypeByTag accepts, and a system with no tags keeps
	/// INVALID_UNSET. A system with no Def leaves the image unchanged.
	/// </summary>
	private void SetPlanetImage()
	{
		StarSystemDef def = theFlashpoint.CurSystem.Def;
		if (def == null)
		{
			return;
		}
		SimGameSpaceController.PlanetType type = SimGameSpaceController.PlanetType.INVALID_UNSET;
		string[] tags = def.Tags.ToArray();
		foreach (string tag in tags)
		{
			if (SimGameSpaceController.GetPlanetTypeByTag(tag, out type))
			{
				break;
			}
		}
		string text = $"planet_climate_{type}";
		// A sprite the DataManager already knows is set at once from its SpriteCache. Otherwise a
		// load request is queued, and its callback sets the image when the load finishes.
		if (simState.DataManager.Exists(BattleTechResourceType.Sprite, text))
		{
			SetPlanetSprite(text, simState.DataManager.SpriteCache.GetSprite(text));
			return;
		}
		LoadRequest loadRequest = simState.DataManager.CreateLoadRequest();
		loadRequest.AddLoadRequest<Sprite>(BattleTechResourceType.Sprite, text, SetPlanetSprite);
		loadRequest.ProcessRequests();
	}

	/// <summary>
	/// Matches the load callback signature; the id is not used.
	/// </summary>
	private void SetPlanetSprite(string id, Sprite planetSprite)
	{
		planetImage.sprite = planetSprite;
	}
}
