/*
 * Shows a faction's reputation as one highlighted image from a list, plus allied or enemy markers
 * and a tooltip for whichever is showing. InitData stores the faction and sim state and usually
 * refreshes from the sim's reputation for that faction. With no sim state, or for a faction that
 * does not gain reputation unless overridden, every image is hidden. The reputation enum is
 * shifted by three to index the image list and shifted back to pick the tooltip, which is chosen
 * after the markers are set because it checks which marker is active.
 */
using BattleTech.UI.Tooltips;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
  public class SGReputationRatingIcon : MonoBehaviour {
    [SerializeField] private List<Image> ReputationImages;
    [SerializeField] private Image AlliedImage;
    [SerializeField] private Image EnemyImage;
    [SerializeField] private CanvasGroup IconCanvas;
    [SerializeField] private ZENVORIATooltip TooltipReference;

    private FactionValue theFaction;
    private SimGameState simState;

    private const string enemyDefID = "ConceptEnemy";
    private const string alliedDefID = "ConceptAllied";

    /// <summary>
    /// Passing refresh as false only stores the data, leaving the images as they were until
    /// RefreshRepLevel or SetFactionRepLevel runs.
    /// </summary>
    public void InitData(FactionValue faction, SimGameState sim, bool refresh = true) {
      theFaction = faction;
      simState = sim;

      if (refresh) {
        RefreshRepLevel();
      }

      SetAlpha(1f);
    }

    public void RefreshRepLevel() {
      SimGameReputation reputation = simState.GetReputation(theFaction);
      SetFactionRepLevel(reputation);
      SetAlpha(1f);
    }

    public void SetAlpha(float alpha) {
      if (IconCanvas != null) {
        IconCanvas.alpha = alpha;
      }
    }

    public void SetIconAsAllied() {
      // Either marker shows only when a sim state is set and the faction gains reputation;
      // otherwise both are hidden.
      if (simState != null && theFaction.DoesGainReputation) {
        AlliedImage.gameObject.SetActive(true);
        EnemyImage.gameObject.SetActive(false);
      } else {
        AlliedImage.gameObject.SetActive(false);
        EnemyImage.gameObject.SetActive(false);
      }
    }

    public void SetIconAsEnemy() {
      if (simState != null && theFaction.DoesGainReputation) {
        AlliedImage.gameObject.SetActive(false);
        EnemyImage.gameObject.SetActive(true);
      } else {
        AlliedImage.gameObject.SetActive(false);
        EnemyImage.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Allied wins if the sim reports the faction as both ally and enemy. Neither status, or no sim
    /// state, hides both markers.
    /// </summary>
    public void UpdateRelationshipStatus() {
      if (simState != null) {
        bool allied = simState.IsFactionAlly(theFaction);
        bool enemy = simState.IsFactionEnemy(theFaction);
        if (allied) {
          SetIconAsAllied();
        } else if (enemy) {
          SetIconAsEnemy();
        } else {
          if (AlliedImage != null) {
            AlliedImage.gameObject.SetActive(false);
          }
          if (EnemyImage != null) {
            EnemyImage.gameObject.SetActive(false);
          }
        }
      } else {
        if (AlliedImage != null) {
          AlliedImage.gameObject.SetActive(false);
        }
        if (EnemyImage != null) {
          EnemyImage.gameObject.SetActive(false);
        }
      }
    }

    public void SetFactionRepLevel(SimGameReputation rep, bool ignoreAllyEnemy = false, bool ignoreReputationGain = false) {
      // Adding three turns the enum into a list index, so an enum value of -3 selects image 0 and
      // a value of 0 selects image 3.
      int totalImages = (int)rep;
      totalImages -= -3;
      SetFactionRepLevel(totalImages, ignoreAllyEnemy, ignoreReputationGain);
    }

    public void SetFactionRepLevel(int level, bool ignoreAllyEnemy = false, bool ignoreReputationGain = false) {
      if (simState == null) {
        HideAllIcons();
        return;
      }

      // ignoreReputationGain lets a faction that does not gain reputation still show a level, and
      // ignoreAllyEnemy leaves the markers as they are.
      if ((theFaction != null && theFaction.DoesGainReputation) || ignoreReputationGain) {
        if (!ignoreAllyEnemy) {
          UpdateRelationshipStatus();
        }

        int displayLevel = level;
        // Out-of-range levels are pulled into the list: with 7 images, level 9 shows image 6 and
        // level -2 shows image 0.
        if (level > ReputationImages.Count) {
          displayLevel = ReputationImages.Count - 1;
        }
        else if (level < 0) {
          displayLevel = 0;
        }

        for (int i = 0; i < ReputationImages.Count; i++) {
          if (i == displayLevel) {
            ReputationImages[i].gameObject.SetActive(true);
          } else {
            ReputationImages[i].gameObject.SetActive(false);
          }
        }

        // The clamped index is converted back to the enum, so the tooltip describes the level
        // actually shown rather than the one requested.
        SimGameReputation reputation = (SimGameReputation)(displayLevel + -3);

        SetFactionRepTooltip(reputation);
      } else {
        HideAllIcons();
      }

    }

    private void HideAllIcons() {
      for (int i = 0; i < ReputationImages.Count; i++) {
        ReputationImages[i].gameObject.SetActive(false);
      }

      if (AlliedImage != null) {
        AlliedImage.gameObject.SetActive(false);
      }

      if (EnemyImage != null) {
        EnemyImage.gameObject.SetActive(false);
      }
    }

    public void SetFactionRepTooltip(SimGameReputation rep) {
      if (TooltipReference == null || simState == null) {
        return;
      }

      // An active allied marker takes precedence over the enemy marker, and either one needs its
      // description def to exist in the data manager. Otherwise the tooltip falls back to
      // reputation details for the shown level.
      if (AlliedImage != null && AlliedImage.gameObject.activeInHierarchy && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, alliedDefID)) {
        BaseDescriptionDef alliedDesc = simState.DataManager.BaseDescriptionDefs.Get(alliedDefID);
        TooltipReference.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(alliedDesc));
      }
      else if (EnemyImage != null && EnemyImage.gameObject.activeInHierarchy && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, enemyDefID)) {
        BaseDescriptionDef enemyDesc = simState.DataManager.BaseDescriptionDefs.Get(enemyDefID);
        TooltipReference.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(enemyDesc));
      }
      else { 
        ReputationTooltipData newData = new ReputationTooltipData(rep, theFaction, simState);
        TooltipReference.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(newData));
      }
    }
  }
}
