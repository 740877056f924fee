/*
 * Places icon trackers in one column per team and shows only the columns that hold icons. Init
 * maps each team GUID to its index in Combat.Teams, and that index is also the column index.
 * InitForTurnEvents replaces the map with a single key that points at column 0 for turn-event
 * trackers. One of the two Init methods must run before trackers are added, since lookups index
 * the dictionary and the column array directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI {
  public class CombatHUDPhaseIcons : MonoBehaviour {

    System.Collections.Generic.Dictionary<string, int> teamMap;

    public GameObject[] teamColumns;
    private const string TURNEVENT_NAME = "TURNEVENT";

    /// <summary>
    /// Counts direct children across all columns, whether they are active or not.
    /// </summary>
    public int TotalIconsShown {
      get {
        int iconCount = 0;
        for (int i = 0; i < this.teamColumns.Length; i++) {
          iconCount += this.teamColumns[i].transform.childCount;
        }
        return iconCount;
      }
    }

    public void Init(CombatGameState Combat) {
      this.teamMap = new System.Collections.Generic.Dictionary<string, int>();
      List<Team> teams = Combat.Teams;
      for (int i = 0; i < teams.Count; i++) {
        this.teamMap[teams[i].GUID] = i;
      }
      // This only logs; the map still holds every team, so a tracker for a team whose index
      // exceeds the column count will fail when it is indexed.
      if (teams.Count > this.teamColumns.Length) {
        Debug.LogError("Error: PhaseIcons: not enough columns to display " + teams.Count + " team icons!!");
      }
    }

    public void InitForTurnEvents() {
      this.teamMap = new System.Collections.Generic.Dictionary<string, int>();
      this.teamMap[TURNEVENT_NAME] = 0;
    }

    private GameObject GetIconHolderForTeam(string teamGUID) {
      // Throws if the GUID is not in the map.
      return this.teamColumns[this.teamMap[teamGUID]];
    }

    public void AddIconTrackerToPhase(CombatHUDIconTracker tracker) {
      GameObject iconHolder = GetIconHolderForTeam(tracker.Actor.TeamId);
      // With worldPositionStays set to false, the target object keeps its local position, rotation
      // and scale under the new column; only TargetPositionObject is reparented, not the tracker.
      tracker.TargetPositionObject.transform.SetParent(iconHolder.transform, false);
      if (!tracker.gameObject.activeSelf) {
        tracker.gameObject.SetActive(true);
      }
    }

    public void AddTurnEventTrackerToPhase(CombatHUDIconTracker tracker) {
      GameObject iconHolder = GetIconHolderForTeam(TURNEVENT_NAME);
      // Unlike AddIconTrackerToPhase, this does not activate the tracker.
      tracker.TargetPositionObject.transform.SetParent(iconHolder.transform, false);
    }

    /// <summary>
    /// Columns left empty are deactivated and filled ones are activated; the activeSelf checks skip
    /// redundant SetActive calls.
    /// </summary>
    public void RefreshIconColumns() {
      for (int i = 0; i < this.teamColumns.Length; i++) {
        if (this.teamColumns[i].transform.childCount < 1) {
          if (this.teamColumns[i].activeSelf) {
            this.teamColumns[i].SetActive(false);
          }
        } else if (!this.teamColumns[i].activeSelf) {
          this.teamColumns[i].SetActive(true);
        }
      }
    }
  }
}
