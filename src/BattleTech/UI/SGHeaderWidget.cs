/*
 * Shows the company name and crest in the sim game header. In career mode it also shows a
 * countdown of days left, which switches to a warning or a completed state. Init stores the sim
 * state and shows or hides the career area. RefreshCountdown redraws the countdown and returns at
 * once outside career mode. The crest is looked up by id in the game DataManager's SVG and sprite
 * caches, with a fixed default id used when nothing is found.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI;

[UIModule.PrefabNameAttr("uixPrfPanl_SIM_companyCrestName-Widget")]
public class SGHeaderWidget : UIModule
{
	private const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";

	[SerializeField]
	private LocalizableText companyName;

	[SerializeField]
	private SVGImage svgImageComponent;

	[SerializeField]
	private Image imageComponent;

	[Header("===== Career Mode ====")]
	[SerializeField]
	private GameObject careerModeArea;

	[SerializeField]
	private GameObject countdownObject;

	[SerializeField]
	private LocalizableText countdownText;

	[SerializeField]
	private GameObject warningCountdownObject;

	[SerializeField]
	private LocalizableText warningCountdownText;

	[SerializeField]
	private GameObject completedObject;

	[SerializeField]
	private LocalizableText completedText;

	private SimGameState simState;

	public void Init(SimGameState simGame)
	{
		simState = simGame;
		SetCareerModeDisplayActive(simState.IsCareerMode());
	}

	public void SetCompanyName(string s)
	{
		companyName.SetText(s);
	}

	/// <summary>
	/// Both image components are disabled first so a failed lookup leaves no old crest showing. If
	/// the default id also fails, both stay disabled.
	/// </summary>
	public void SetCompanyCrest(string crestId)
	{
		DisableIcon();
		if (!SetIcon(crestId))
		{
			SetIcon("uixTxrIcon_atlas");
		}
	}

	/// <summary>
	/// Returns true only when it enabled one component. The SVG is used when it exists and
	/// svgImageComponent is assigned. If the SVG exists but that component is missing, the sprite
	/// is tried instead. Finding both logs an error but still goes on.
	/// </summary>
	private bool SetIcon(string icon)
	{
		if (string.IsNullOrEmpty(icon))
		{
			return false;
		}
		DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
		SVGAsset asset = dataManager.SVGCache.GetAsset(icon);
		Sprite sprite = dataManager.SpriteCache.GetSprite(icon);
		if (asset != null && sprite != null)
		{
			Debug.LogError($"SGHeaderWidget found a SVGAsset and Sprite using icon {icon} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.");
		}
		if (asset != null && svgImageComponent != null)
		{
			svgImageComponent.enabled = true;
			svgImageComponent.vectorGraphics = asset;
		}
		else if (sprite != null && imageComponent != null)
		{
			imageComponent.enabled = true;
			imageComponent.sprite = sprite;
		}
		else
		{
			return false;
		}
		return true;
	}

	private void DisableIcon()
	{
		if (svgImageComponent != null)
		{
			svgImageComponent.enabled = false;
		}
		if (imageComponent != null)
		{
			imageComponent.enabled = false;
		}
	}

	public void SetCareerModeDisplayActive(bool active)
	{
		careerModeArea.SetActive(active);
		if (active)
		{
			RefreshCountdown();
		}
	}

	/// <summary>
	/// At or above DaysLeftBeforeWarning days remaining, the normal countdown shows; below it, the
	/// warning countdown shows. The completed state shows instead once DaysPassed exceeds
	/// GameLength. With a threshold of 30, 45 days shows normal and 10 shows warning. GameLength
	/// 100 with DaysPassed 101 shows completed.
	/// </summary>
	public void RefreshCountdown()
	{
		if (!simState.IsCareerMode())
		{
			return;
		}
		int careerModeDaysRemaining = simState.GetCareerModeDaysRemaining();
		if (careerModeDaysRemaining < simState.Constants.CareerMode.DaysLeftBeforeWarning)
		{
			if (simState.Constants.CareerMode.GameLength - simState.DaysPassed < 0)
			{
				countdownObject.gameObject.SetActive(value: false);
				warningCountdownObject.SetActive(value: false);
				completedObject.SetActive(value: true);
				completedText.SetText("Career Completed");
			}
			else
			{
				countdownObject.gameObject.SetActive(value: false);
				completedObject.SetActive(value: false);
				warningCountdownObject.SetActive(value: true);
				warningCountdownText.SetText("Score: {0} days remaining", careerModeDaysRemaining);
			}
		}
		else
		{
			warningCountdownObject.SetActive(value: false);
			completedObject.SetActive(value: false);
			countdownObject.gameObject.SetActive(value: true);
			countdownText.SetText("Score: {0} days remaining", careerModeDaysRemaining);
		}
	}

	public void OnReceiveButtonPress(string button)
	{
		if (button == "CareerTracker")
		{
			simState.RoomManager.ShowCareerModeTracker();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Drops the sprite reference when the widget is destroyed.
		if (imageComponent != null)
		{
			imageComponent.sprite = null;
		}
	}
}
