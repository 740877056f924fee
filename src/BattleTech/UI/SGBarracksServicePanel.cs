/*
 * Fills a pilot's service-record panel: mission, kill, injury and ejection counts, days on the
 * crew, an interpolated biography and the pilot's tags. Initialize must supply the sim state
 * before SetPilot, which reads it for the date, the context and debug mode. After the text
 * changes, the layout is rebuilt, either at once or after the frame ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Extensions;
using BattleTech.StringInterpolation;

namespace BattleTech.UI
{
	public class SGBarracksServicePanel : MonoBehaviour
	{
		[SerializeField]
		private LocalizableText deploymentsLabel;

		[SerializeField]
		private LocalizableText mechKillsLabel;

		[SerializeField]
		private LocalizableText otherKillsLabel;

		[SerializeField]
		private LocalizableText injuriesLabel;

		[SerializeField]
		private LocalizableText timeOnCrewLabel;

		[SerializeField]
		private LocalizableText ejectionsLabel;

		[SerializeField]
		private LocalizableText biographyLabel;

		[SerializeField]
		private ZENVORIATagView tagViewer;

		[SerializeField]
		private ScrollRect biographyScrollbar;

		private SimGameState sim;

		public void Initialize(SimGameState state)
		{
			this.sim = state;
		}

		public void SetPilot(Pilot p)
		{
			this.deploymentsLabel.SetText(p.pilotDef.MissionsPiloted.ToString(), new object[0]);
			this.mechKillsLabel.SetText(p.pilotDef.MechKills.ToString(), new object[0]);
			this.otherKillsLabel.SetText(p.pilotDef.OtherKills.ToString(), new object[0]);
			this.injuriesLabel.SetText(p.pilotDef.LifetimeInjuries.ToString(), new object[0]);
			// Days on crew is the current day minus the hire day; for example, 120 minus 100 shows
			// 20.
			this.timeOnCrewLabel.SetText((this.sim.DaysPassed - p.pilotDef.DateOfHire).ToString(), new object[0]);
			this.ejectionsLabel.SetText(p.pilotDef.MissionsEjected.ToString(), new object[0]);
			// The localized biography text is run through the interpolator against the sim context
			// before display.
			string biographyText = Interpolator.Interpolate(p.pilotDef.Description.GetLocalizedDetails().ToString(true), this.sim.Context, true);
			this.biographyLabel.SetText(biographyText, new object[0]);
			this.tagViewer.Initialize(p.pilotDef.PilotTags, this.sim.Context, this.sim.DebugMode, 4);
			this.RefreshPanel();
		}

		/// <summary>
		/// Defers the rebuild to the end of the frame through a coroutine. Unity requires this
		/// GameObject to be active to start it.
		/// </summary>
		public void RefeshDelayed()
		{
			base.StartCoroutine(this.RefreshPanelDelayed());
		}

		private IEnumerator RefreshPanelDelayed()
		{
			yield return new WaitForEndOfFrame();
			this.RefreshPanel();
			yield break;
		}

		/// <summary>
		/// Scrolls the biography to the top (1 is the top in ScrollRect), then forces a layout
		/// rebuild on every active RectTransform beneath this panel, including the panel itself.
		/// </summary>
		private void RefreshPanel()
		{
			this.biographyScrollbar.verticalNormalizedPosition = 1f;
			RectTransform[] componentsInChildren = base.gameObject.GetComponentsInChildren<RectTransform>();
			foreach (RectTransform rectTransform in componentsInChildren)
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
			}
		}
	}
}
