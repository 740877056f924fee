/*
 * Shows a row of faction icons in a fixed set of Image slots, choosing the factions in one of
 * several ways. They can be the player's allies or enemies among the displayed factions, the
 * allies or enemies named in a given faction's definition, or a list passed in. Every Display
 * method first builds a filtered list, then walks the slots. Slot i shows its faction's sprite and
 * tooltip when i is within the list and the faction has a definition, and is hidden otherwise.
 * Init must run first, since it supplies the game state and the displayed faction names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SVGImporter;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI {
	public class SGFactionRelationshipDisplay : MonoBehaviour {

		/// <summary>
		/// The slot count caps how many factions can be shown; factions past the last slot are left
		/// out.
		/// </summary>
		[SerializeField]
		[Tooltip("List of all faction image slots")]
		private List<Image> FactionIcons;

		private SimGameState simState;
		private List<string> FactionList;

		public void Init(SimGameState sim) {
			simState = sim;
			FactionList = simState.displayedFactions;
		}

		public void DisplayAlliedFactions() {
			List<FactionValue> allyList = new List<FactionValue>();
			FactionDef factionDef;

			// A faction counts only if the player is allied with it and it gains reputation; in
			// career mode, factions flagged as career-ignored contract targets are skipped first.
			for(int i = 0; i < FactionList.Count; i++) {
				FactionValue currFaction = FactionEnumeration.GetFactionByName(FactionList[i]);
				//in career, we want to hide mercenary outfits and eventually clan factions.
				if(simState.SimGameMode == SimGameState.SimGameType.CAREER) {
					if(currFaction.IsCareerIgnoredContractTarget) {
						continue;
					}
				}

				if(simState.IsFactionAlly(currFaction) == true && currFaction.DoesGainReputation) {
					allyList.Add(currFaction);
				}
			}

			for(int i = 0; i < FactionIcons.Count; i++) {
				if(i < allyList.Count) {
					// Unlike the other Display methods, this one reads the definition from the
					// FactionValue instead of looking it up by name.
					factionDef = allyList[i].FactionDef;
					if(factionDef != null) {
						// A faction without a definition hides its slot while later factions keep
						// their own indices, so a gap appears in the row.
						FactionIcons[i].gameObject.SetActive(true);
						FactionIcons[i].sprite = factionDef.GetSprite();
						ZENVORIATooltip Tooltip = FactionIcons[i].GetComponent<ZENVORIATooltip>();
						if(Tooltip != null) {
							Tooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factionDef));
						}
					} else {
						FactionIcons[i].gameObject.SetActive(false);
					}
				} else {
					FactionIcons[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Same filtering as DisplayAlliedFactions but with IsFactionEnemy; it keeps names and
		/// looks each definition up through GetFactionDef.
		/// </summary>
		public void DisplayEnemyFactions() {
			List<string> enemyList = new List<string>();
			FactionDef factionDef;

			for(int i = 0; i < FactionList.Count; i++) {
				FactionValue currFaction = FactionEnumeration.GetFactionByName(FactionList[i]);
				//in career, we want to hide mercenary outfits and eventually clan factions.
				if(simState.SimGameMode == SimGameState.SimGameType.CAREER) {
					if(currFaction.IsCareerIgnoredContractTarget) {
						continue;
					}
				}

				if(simState.IsFactionEnemy(currFaction) == true && currFaction.DoesGainReputation) {
					enemyList.Add(FactionList[i]);
				}
			}

			for(int i = 0; i < FactionIcons.Count; i++) {
				if(i < enemyList.Count) {
					factionDef = simState.GetFactionDef(enemyList[i]);
					if(factionDef != null) {
						FactionIcons[i].gameObject.SetActive(true);
						FactionIcons[i].sprite = factionDef.GetSprite();
						ZENVORIATooltip Tooltip = FactionIcons[i].GetComponent<ZENVORIATooltip>();
						if(Tooltip != null) {
							Tooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factionDef));
						}
					} else {
						FactionIcons[i].gameObject.SetActive(false);
					}
				} else {
					FactionIcons[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Lists the factions named as allies in the definition of theFactionID.
		/// </summary>
		public void DisplayAlliesOfFaction(string theFactionID) {
			List<string> otherFactions = new List<string>();
			FactionDef theFactionDef;
			FactionDef factionDef;

			theFactionDef = simState.GetFactionDef(theFactionID);
			// When the faction has no definition, the method returns before touching the slots, so
			// they keep whatever the last call showed.
			if(theFactionDef != null) {
				foreach(string FactionName in theFactionDef.Allies) {
					FactionValue currFaction = FactionEnumeration.GetFactionByName(FactionName);
					//in career, we want to hide mercenary outfits and eventually clan factions.
					if(!currFaction.IsCareerIgnoredContractTarget || !simState.IsCareerMode()) {
						if(currFaction.DoesGainReputation) {
							otherFactions.Add(FactionName);
						}
					}
				}
			} else {
				return;
			}

			for(int i = 0; i < FactionIcons.Count; i++) {
				if(i < otherFactions.Count) {
					factionDef = simState.GetFactionDef(otherFactions[i]);
					if(factionDef != null) {
						FactionIcons[i].gameObject.SetActive(true);
						FactionIcons[i].sprite = factionDef.GetSprite();
						ZENVORIATooltip Tooltip = FactionIcons[i].GetComponent<ZENVORIATooltip>();
						if(Tooltip != null) {
							Tooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factionDef));
						}
					} else {
						FactionIcons[i].gameObject.SetActive(false);
					}
				} else {
					FactionIcons[i].gameObject.SetActive(false);
				}
			}

		}

		/// <summary>
		/// Mirrors DisplayAlliesOfFaction but reads the Enemies list from the definition found by
		/// the FactionValue's Name.
		/// </summary>
		public void DisplayEnemiesOfFaction(FactionValue theFaction) {
			List<string> otherFactions = new List<string>();
			FactionDef theFactionDef;
			FactionDef factionDef;

			theFactionDef = simState.GetFactionDef(theFaction.Name);
			if(theFactionDef != null) {
				foreach(string FactionName in theFactionDef.Enemies) {
					FactionValue currFaction = FactionEnumeration.GetFactionByName(FactionName);
					//in career, we want to hide mercenary outfits and eventually clan factions.
					if(!currFaction.IsCareerIgnoredContractTarget || !simState.IsCareerMode()) {
						if(currFaction.DoesGainReputation) {
							otherFactions.Add(FactionName);
						}
					}
				}
			} else {
				return;
			}

			for(int i = 0; i < FactionIcons.Count; i++) {
				if(i < otherFactions.Count) {
					factionDef = simState.GetFactionDef(otherFactions[i]);
					if(factionDef != null) {
						FactionIcons[i].gameObject.SetActive(true);
						FactionIcons[i].sprite = factionDef.GetSprite();
						ZENVORIATooltip Tooltip = FactionIcons[i].GetComponent<ZENVORIATooltip>();
						if(Tooltip != null) {
							Tooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factionDef));
						}
					} else {
						FactionIcons[i].gameObject.SetActive(false);
					}
				} else {
					FactionIcons[i].gameObject.SetActive(false);
				}
			}
		}


		/// <summary>
		/// In career mode the filter runs RemoveAll on the caller's own list, so the caller sees
		/// the ignored factions removed afterwards.
		/// </summary>
		public void DisplaySpecificListOfFactions(List<string> theList) {
			//in career, we want to hide mercenary outfits and eventually clan factions.
			if(simState.IsCareerMode()) {
				theList.RemoveAll(factionID => FactionEnumeration.GetFactionByName(factionID).IsCareerIgnoredContractTarget);
			}

			FactionDef factionDef;

			for(int i = 0; i < FactionIcons.Count; i++) {
				if(i < theList.Count) {
					factionDef = simState.GetFactionDef(theList[i]);
					if(factionDef != null) {
						FactionIcons[i].gameObject.SetActive(true);
						FactionIcons[i].sprite = factionDef.GetSprite();
						ZENVORIATooltip Tooltip = FactionIcons[i].GetComponent<ZENVORIATooltip>();
						if(Tooltip != null) {
							Tooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factionDef));
						}
					} else {
						FactionIcons[i].gameObject.SetActive(false);
					}
				} else {
					FactionIcons[i].gameObject.SetActive(false);
				}
			}
		}



		/// <summary>
		/// Clears each slot's sprite reference when the display is destroyed; with a null list
		/// there is nothing to clear.
		/// </summary>
		private void OnDestroy() {
			if(FactionIcons == null) {
				return;
			}

			for(int i = 0; i < FactionIcons.Count; i++) {
				FactionIcons[i].sprite = null;
			}
		}

	}

}
