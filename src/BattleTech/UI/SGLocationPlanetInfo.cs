/*
 * Shows the current star system's planet image, owner faction tag and first tag, and sets its
 * tooltips. Init queues loads for the climate sprites of every planet type that is not already
 * present. OnImagesLoaded sets imagesLoaded and, if the player is on the ship, fills in the
 * current system. Until that flag is set, GetSprite returns null and SetPlanetImage does nothing,
 * so a FillInPlanet call made earlier updates only the tags and tooltips.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class SGLocationPlanetInfo : MonoBehaviour
	{
		[SerializeField]
		private Image PlanetIcon;

		[SerializeField]
		private SGFactionTagInfo factionInfo;

		[SerializeField]
		private SGTagInfo otherInfo;

		[SerializeField]
		private ZENVORIATooltip PlanetTooltip;

		[SerializeField]
		private ZENVORIATooltip PlanetLabelTooltip;

		private SimGameState simState;

		private bool imagesLoaded;

		public void Init(SimGameState theSim)
		{
			this.simState = theSim;
			LoadRequest loadRequest = this.simState.DataManager.CreateLoadRequest(new Action<LoadRequest>(this.OnImagesLoaded), false);
			foreach (object value in Enum.GetValues(typeof(SimGameSpaceController.PlanetType)))
			{
				SimGameSpaceController.PlanetType planetType = (SimGameSpaceController.PlanetType)value;
				if (planetType != SimGameSpaceController.PlanetType.INVALID_UNSET)
				{
					// Builds the key as "planet_climate_" plus the enum name.
					// GetSprite(PlanetType) builds the same key, so the two formats must stay in
					// step.
					string text = string.Format("planet_climate_{0}", planetType);
					if (!this.simState.DataManager.Exists(BattleTechResourceType.Sprite, text))
					{
						loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, text, new bool?(false));
					}
				}
			}
			loadRequest.ProcessRequests(10u);
		}

		private void OnImagesLoaded(LoadRequest loadRequest)
		{
			this.imagesLoaded = true;
			// The image is refilled here only in the SHIP room; in any other room it waits for the
			// next FillInPlanet call.
			if (this.simState.CurRoomState == DropshipLocation.SHIP)
			{
				this.FillInPlanet(this.simState.CurSystem);
			}
		}

		private Sprite GetSprite(SimGameSpaceController.PlanetType planet)
		{
			return this.GetSprite(string.Format("planet_climate_{0}", planet));
		}

		private Sprite GetSprite (string planet) {
			if (!this.imagesLoaded)
			{
				return null;
			}
			return this.simState.DataManager.SpriteCache.GetSprite(planet);
		}

		public void FillInPlanet(StarSystem currSystem)
		{
			if (currSystem != null)
			{
				this.SetPlanetTags(currSystem);
				this.SetPlanetImage(currSystem.Def);
				
				if (this.PlanetTooltip != null)
				{
					this.PlanetTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(currSystem));
				}
				if (this.PlanetLabelTooltip != null)
				{
					this.PlanetLabelTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(currSystem));
					return;
				}
			}
			else
			{
				this.SetPlanetTags(null);
			}
		}

		private void SetPlanetImage(StarSystemDef systemDef)
		{
			if (!this.imagesLoaded)
			{
				return;
			}
			// The loop stops at the first tag that GetPlanetTypeByTag accepts. The sprite is then
			// looked up for whatever type that call left in planetType.
			SimGameSpaceController.PlanetType planetType = SimGameSpaceController.PlanetType.INVALID_UNSET;
			using (IEnumerator<string> enumerator = systemDef.Tags.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (SimGameSpaceController.GetPlanetTypeByTag(enumerator.Current, out planetType))
					{
						break;
					}
				}
			}
			this.PlanetIcon.sprite = this.GetSprite(planetType);
		}

		private void SetPlanetTags(StarSystem currSystem)
		{
			if (currSystem != null)
			{
				FactionDef factionDef = this.simState.GetFactionDef(currSystem.OwnerValue.Name);
				if (factionDef != null)
				{
					this.factionInfo.DisplayFactionTag(factionDef, this.simState);
				}
				// Only the first non-empty tag is shown. If there are no tags, or all are empty,
				// otherInfo keeps what it showed before. The faction tag changes only when the
				// owner's FactionDef is found.
				int i = 0;
				int count = currSystem.Tags.Count;
				while (i < count)
				{
					if (!string.IsNullOrEmpty(currSystem.Tags[i]))
					{
						this.otherInfo.DisplayTag(currSystem.Tags[i], null);
						return;
					}
					i++;
				}
				return;
			}
			// A null system shows "NO SYSTEM" in both tag displays.
			this.otherInfo.DisplayTag("NO SYSTEM", null);
			this.factionInfo.DisplayTag("NO SYSTEM", null);
		}

		private void OnDestroy()
		{
			this.PlanetIcon.sprite = null;
		}
	}
}
