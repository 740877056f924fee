/*
 * Builds the HUD stack of objective rows and keeps it refreshed. The combat Init destroys existing
 * rows, reads objectives from the combat item registry and sorts them by descending priority. It
 * leaves out objectives that a contract objective assigns to a team other than the local player's,
 * creates a row for each remaining objective, and pairs rows with objectives by index. The panel
 * stays hidden until the first round begins unless the game is loading from a save. The
 * ContractOverride Init builds rows from contract data with no combat state, or one fixed skirmish
 * row. OnObjectiveUpdated only sets a flag, so several updates in one frame lead to a single
 * refresh in Update.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using UnityEngine;

namespace BattleTech.UI {
  [UIModule.PrefabNameAttr("uixPrfPanl_objectivesStack")]
  public class CombatHUDObjectivesList : UIModule, IUIRefreshable {
    /// <summary>
    /// Both fields are set to null by the ContractOverride Init, so only the combat Init path may
    /// rely on them.
    /// </summary>
    CombatGameState combat;
    CombatHUD HUD;

    [SerializeField]
    public UIColorRef objectiveFailed;
    [SerializeField]
    public UIColorRef objectiveSucceeded;

    /// <summary>
    /// Row i displays the objective at index i of the list built in InitObjectives.
    /// </summary>
    List<CombatHUDObjectiveItem> objectiveUIItems = new List<CombatHUDObjectiveItem>();

    private CombatHUDObjectiveStatusNotify notify;

    private List<ObjectiveGameLogic> objectives = new List<ObjectiveGameLogic>();
    /// <summary>
    /// Set by OnObjectiveUpdated and consumed by Update, which batches refreshes per frame.
    /// </summary>
    private bool hasAnyObjectiveChanged;

    public RectTransform objectivesStack;
    public CombatHUDObjectiveItem primaryObjectivePrefab;
    public CombatHUDObjectiveItem secondaryObjectivePrefab;

    public void Init(CombatGameState combat, CombatHUD HUD, CombatHUDObjectiveStatusNotify notify) {
      this.Init();
      this.combat = combat;
      this.HUD = HUD;

      // Inactive children are included; the loop then destroys every found row from the end, so
      // the list is empty before InitObjectives fills it.
      this.GetComponentsInChildren<CombatHUDObjectiveItem>(true, this.objectiveUIItems);
      while (this.objectiveUIItems.Count > 0) {
        var last = this.objectiveUIItems.Count - 1;
        Destroy(this.objectiveUIItems[last].gameObject);
        this.objectiveUIItems.RemoveAt(last);
      }
      this.notify = notify;
      this.InitObjectives();
      // Paired with the removal in OnRoundBegin, so only the first round after Init makes the
      // panel visible.
      combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnRoundBegin, new ReceiveMessageCenterMessage(this.OnRoundBegin));
      // When loading from a save, Visible is left unchanged instead of waiting for a round to
      // begin.
      if (!combat.IsLoadingFromSave)
        this.Visible = false;
    }

    private void OnRoundBegin(MessageCenterMessage message) {
      this.Visible = true;
      this.combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnRoundBegin, new ReceiveMessageCenterMessage(this.OnRoundBegin));
    }

    /// <summary>
    /// Builds rows from contract data alone, with no combat, HUD or notify; combat and HUD are
    /// nulled here.
    /// </summary>
    public void Init(Framework.ContractOverride cOverride) {
      this.Init();
      this.combat = null;
      this.HUD = null;

      this.GetComponentsInChildren<CombatHUDObjectiveItem>(true, this.objectiveUIItems);
      while (this.objectiveUIItems.Count > 0) {
        var last = this.objectiveUIItems.Count - 1;
        Destroy(this.objectiveUIItems[last].gameObject);
        this.objectiveUIItems.RemoveAt(last);
      }

      int i = 0;
      if (cOverride != null) {

        for (int j = 0; j < cOverride.contractObjectiveList.Count; j++) {
          BattleTech.Framework.ContractObjectiveOverride objective = cOverride.contractObjectiveList[j];

          CombatHUDObjectiveItem uiObjectiveItem;

          if (j < this.objectiveUIItems.Count) {
            uiObjectiveItem = this.objectiveUIItems[j];
          } else {
            CombatHUDObjectiveItem objectivePrefabToUse;
            // The prefab follows the contract objective's isPrimary flag.
            if (objective.isPrimary) {
              objectivePrefabToUse = this.primaryObjectivePrefab;
            } else {
              objectivePrefabToUse = this.secondaryObjectivePrefab;
            }
            CombatHUDObjectiveItem newItem = UnityEngine.Object.Instantiate(objectivePrefabToUse);
            newItem.transform.SetParent(this.objectivesStack.transform);
            newItem.transform.localScale = Vector3.one;

            this.objectiveUIItems.Add(newItem);
            uiObjectiveItem = newItem;
            Debug.LogWarning($"Adding new objective UI display for {cOverride.contractObjectiveList[j].title}");
          }
          uiObjectiveItem.Init(cOverride.contractObjectiveList[j].GetTitle(), cOverride.contractObjectiveList[j].isPrimary, false);
          // Status colors come from the serialized color refs, the same ones RefreshUIColors
          // reapplies.
          uiObjectiveItem.SetStatusColors(objectiveSucceeded.color, objectiveFailed.color);
        }
        i = cOverride.contractObjectiveList.Count;
      } else if (UnityGameInstance.BattleTechGame.Combat.ActiveContract.ContractTypeValue.IsSkirmish) {
          CombatHUDObjectiveItem destroyEnemyObj = UnityEngine.Object.Instantiate<CombatHUDObjectiveItem>(this.primaryObjectivePrefab);
          destroyEnemyObj.transform.SetParent(this.objectivesStack.transform);
          destroyEnemyObj.transform.localScale = Vector3.one;
          this.objectiveUIItems.Add(destroyEnemyObj);
          destroyEnemyObj.Init(new Localize.Text("Destroy Enemy Lance"), true, false);
          i = 1;
        }

        // Rows from index i onward are deactivated, where i counts the rows filled above.
        for (int j = i; j < this.objectiveUIItems.Count; j++) {
        this.objectiveUIItems[j].gameObject.SetActive(false);
      }
    }

    private void InitObjectives() {
      // ConvertAll with "as" puts null wherever a registry entry is not of the target type.
      List<ContractObjectiveGameLogic> contractObjectives = this.combat.ItemRegistry.
        GetObjectsOfType(TaggedObjectType.ContractObjective)
        .ConvertAll<ContractObjectiveGameLogic>(x => x as ContractObjectiveGameLogic);
      List<ITaggedItem> itemRegistryObjectives = this.combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Objective);
      this.objectives = itemRegistryObjectives.ConvertAll<ObjectiveGameLogic>(x => x as ObjectiveGameLogic);
      // Descending order: for example, priority 3 is placed before priority 1.
      this.objectives.Sort((x, y) => y.priority.CompareTo(x.priority));

      List<ObjectiveGameLogic> objectivesToDisplay = new List<ObjectiveGameLogic>(this.objectiveUIItems.Count);
      for (int i = 0; i < this.objectives.Count; i++) {
        var isOwnerPlayer = false;
        var isLocalPlayerTheOwner = false;
        var objective = this.objectives[i];

        // Searches for the first contract objective whose reference list contains this objective's
        // GUID; that match fixes the owner, and both loops stop.
        for (int oI = 0; oI < contractObjectives.Count; oI++) {
          var contractObjective = contractObjectives[oI];
          TeamController team = contractObjective.forPlayer;
          List<ObjectiveRef> objectiveRefList = contractObjective.objectiveRefList;
          for (int orI = 0; orI < objectiveRefList.Count; orI++) {
            if (string.Compare(objectiveRefList[orI].EncounterObjectGuid, objective.encounterObjectGuid) == 0) {
              isOwnerPlayer = true;
              isLocalPlayerTheOwner = combat.IsLocalPlayerTeam(team);
              break;
            }
          }

          if (isOwnerPlayer) {
            break;
          }
        }

        // An objective is shown if no contract objective claims it, or if the claiming team is the
        // local player's team.
        if (!isOwnerPlayer || (isOwnerPlayer && isLocalPlayerTheOwner)) {
          // add additional ui items for new objectives
          if (objectivesToDisplay.Count < objectiveUIItems.Count)
            objectivesToDisplay.Add(objective);
          else {
            CombatHUDObjectiveItem objectivePrefabToUse;
            // The prefab is picked by whether the objective is required for a primary contract
            // objective.
            if (objective.IsRequiredForPrimaryContractObjective) {
              objectivePrefabToUse = this.primaryObjectivePrefab;
            } else {
              objectivePrefabToUse = this.secondaryObjectivePrefab;
            }

            CombatHUDObjectiveItem newItem = GameObject.Instantiate(objectivePrefabToUse);
            newItem.transform.SetParent(this.objectivesStack.transform);
            newItem.transform.localScale = Vector3.one;

            this.objectiveUIItems.Add(newItem);
            objectivesToDisplay.Add(objective);
            Debug.LogWarning($"Adding new objective UI display for {objective.DisplayName}", objective);
          }
        } else {
          Debug.Log($"Not displaying objective {objective.DisplayName} because it's owned by a different player", objective);
        }
      }

      // Init objectives
      for (int i = 0; i < objectivesToDisplay.Count; ++i) {
        var objective = objectivesToDisplay[i];
        var objectiveUI = this.objectiveUIItems[i];

        objectiveUI.Init(this.combat, this.HUD, this, notify, objective);
        objectiveUI.SetStatusColors(objectiveSucceeded.color, objectiveFailed.color);
      }

      // Any rows beyond the displayed count are hidden.
      for (int i = objectivesToDisplay.Count; i < this.objectiveUIItems.Count; ++i) {
        this.objectiveUIItems[i].gameObject.SetActive(false);
      }

      // Refreshes right away so the rows show their current state without waiting for a change
      // flag.
      this.ForceRefreshImmediate();
    }

    public void OnObjectiveUpdated() {
      this.hasAnyObjectiveChanged = true;
    }

    protected override void Update() {
      base.Update();

      // The flag is cleared after the refresh, so an update raised during the refresh is lost
      // until the next call.
      if (this.hasAnyObjectiveChanged) {
        this.ForceRefreshImmediate();
        this.hasAnyObjectiveChanged = false;
      }
    }

    /// <summary>
    /// Forwards combat teardown to every row, including hidden ones.
    /// </summary>
    public void OnCombatGameDestroyed() {
      for (int i = 0; i < this.objectiveUIItems.Count; i++) {
        this.objectiveUIItems[i].OnCombatGameDestroyed();
      }
    }

    #region UI Colors
    /// <summary>
    /// Reapplies the current succeeded and failed colors to every row.
    /// </summary>
    public void RefreshUIColors() {
      for (int i = 0; i < objectiveUIItems.Count; ++i) {
        objectiveUIItems[i].SetStatusColors(this.objectiveSucceeded.color, this.objectiveFailed.color);
      }
    }
    #endregion
  }
}
