/*
 * Watches objective success and failure messages and, when its configured triggering objectives
 * reach their required statuses, forces a list of other objectives to a set state and ends the
 * encounter through an AutoComplete message. A message only raises checkAutoCompleteFlag; the next
 * Update call does the evaluation, so checks run one frame later and several messages in a frame
 * cost one check. During contract setup it may replace its conversation with a dialogue found by
 * GUID in the item registry or by dialogue bucket id. When it fires, that conversation can
 * replace, or play before, the mission-success dialogue.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Localize;

using BattleTech.AutoCompleteClasses;
using BattleTech.Common;
using BattleTech.Designed;
using BattleTech.Data;
using BattleTech.Serialization;

using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using ZENVORIA.Logging;

using Logger = ZENVORIA.Logging.Logger;

namespace BattleTech.Framework
{
  [SerializableContract("AutoCompleteGameLogic")]
  public class AutoCompleteGameLogic : EncounterObjectGameLogic
  {
    /// <summary>
    /// Compared case-insensitively in OverrideDialogue, so "none", "NONE" or "None" in
    /// overrideAutoCompleteDialogueId all turn the dialogue override off.
    /// </summary>
    [NonSerialized]
    [fastJSON.JsonIgnore]
    public static readonly String NO_DIALOGUE = "none";


    /// <summary>
    /// Besides the editor use, this is the pending-check flag: OnObjectiveChanged and
    /// QueueCheckAutoComplete set it and Update consumes it.
    /// </summary>
    [Tooltip("DEBUG - This is public so you can trigger a reevaluation of this contract objective through the editor.")]
    public bool checkAutoCompleteFlag = false;

    [Tooltip("When these objectives statuses are met, the mission will autocomplete.")]
    public List<TriggeringObjectiveStatus> triggeringObjectiveList = new List<TriggeringObjectiveStatus>();

    [Tooltip("When the auto complete is triggered, these objectives will be set to this state (unless the objectives are already completed)")]
    public List<AutoCompleteObjective> completeObjectiveList = new List<AutoCompleteObjective>();

    [Tooltip("This is allowed to point at a Dialogue Guid in the scene, or the DialogueBucketDefId similar to the default file: \"DialogBucketDef_Universal_AutoCompleteEscape\". This value will be overriden by the ContractOverride. You can also use the value: NONE if you don't want AutoComplete to override the default mission success dialogue.")]
    public string overrideAutoCompleteDialogueId;

    [HideInInspector]
    public ConversationContent conversationContent = new ConversationContent();

    [Tooltip("When this is checked, we override the mission end dialogue with the overrideAutoCompleteDialogueId. Default is checked. - Should probably only be checked on the AutoComplete on the EncounterLayerData")]
    public bool overrideDialogueWhenAutoComplete = true;

    [Tooltip("When this is checked, the overrideDialogue replaces the missioncomplete dialogue. When unchecked, the overrideDialogue plays BEFORE the mission end dialogue. Default is checked.")]
    public bool overwriteMissionCompleteWhenAutoComplete = true;


    /// <summary>
    /// Marks the component dirty so the emptied list is picked up as a change; the triggering list
    /// is left untouched.
    /// </summary>
    public void ClearAllObjectives()
    {
      completeObjectiveList.Clear();
      EncounterObjectGameLogic.MakeComponentDirty(this);
    }

    /// <summary>
    /// Walks every ObjectiveGameLogic under the parent EncounterLayerData and appends any objective
    /// that neither list references yet to completeObjectiveList as a Succeed entry. Objectives
    /// already in either list are skipped, so calling this repeatedly adds no duplicates. Throws if
    /// there is no EncounterLayerData among the parents.
    /// </summary>
    public void RecollectMissingObjectives()
    {
      ObjectiveGameLogic[] childObjectives = GetComponentInParent<EncounterLayerData>().GetComponentsInChildren<ObjectiveGameLogic>();
      for (int t = 0; t < childObjectives.Length; t++)
      {
        bool needsToBeAdded = false;
        ObjectiveGameLogic encounterObjectToMatch = childObjectives[t];

        // needsToBeAdded is set once the objective's GUID is found, which also stops this loop and
        // skips the next one.
        for (int i = 0; (i < this.triggeringObjectiveList.Count && !needsToBeAdded); i++)
        {
          if (this.triggeringObjectiveList[i].objective.EncounterObjectGuid == encounterObjectToMatch.encounterObjectGuid)
          {
            needsToBeAdded = true;
          }
        }

        for (int i = 0; (i < this.completeObjectiveList.Count && !needsToBeAdded); i++)
        {
          if (this.completeObjectiveList[i].objectiveRef.EncounterObjectGuid == encounterObjectToMatch.encounterObjectGuid)
          {
            needsToBeAdded = true;
          }
        }


        //Didn't find an objective, need to add it.
        if (!needsToBeAdded)
        {
          // New entries default to Succeed; the objective reference is set to the object itself
          // rather than by GUID.
          AutoCompleteObjective autoCompleteObjective = new AutoCompleteObjective();
          autoCompleteObjective.objectiveRef.encounterObject = encounterObjectToMatch;
          autoCompleteObjective.completeObjectiveType = CompleteObjectiveType.Succeed;
          this.completeObjectiveList.Add(autoCompleteObjective);
        }
      }

      EncounterObjectGameLogic.MakeComponentDirty(this);
    }

    public override TaggedObjectType Type { get { return TaggedObjectType.AutoComplete; } }

    public virtual void DoMadlibs(Dictionary<String, String> substitution)
    {
    }

    /// <summary>
    /// Registers OnObjectiveChanged for both failure and success, the same two message types
    /// SubscribeToMessages handles.
    /// </summary>
    public override void AlwaysInit(CombatGameState combat)
    {
      base.AlwaysInit(combat);
      messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage(this.OnObjectiveChanged));
      messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnObjectiveChanged));
    }

    protected override void SubscribeToMessages(bool shouldAdd)
    {
      base.SubscribeToMessages(shouldAdd);

      messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveSucceeded, this.OnObjectiveChanged, shouldAdd);
      messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveFailed, this.OnObjectiveChanged, shouldAdd);
    }

    /// <summary>
    /// Runs the check at most once per frame, however many objective messages arrived since the
    /// previous frame.
    /// </summary>
    public void Update()
    {
      if (checkAutoCompleteFlag)
      {
        checkAutoCompleteFlag = false;
        CheckAutoComplete();
      }
    }

    /// <summary>
    /// The conversation is initialized on every start, but Init, which may swap the conversation
    /// for an override, is skipped when loading from a save; in that case it runs only through
    /// InitializeFromSave.
    /// </summary>
    public override void ContractInitialize()
    {
      base.ContractInitialize();

      if (conversationContent != null)
      {
        conversationContent.ContractInitialize(Combat);
      }

      if (Combat.IsLoadingFromSave == true)
      {
        return;
      }

      Init();
    }

    public override void EncounterResume(LoadRequest loadRequest)
    {
      base.EncounterResume(loadRequest);

      if (conversationContent != null)
      {
        conversationContent.EncounterResume(loadRequest);
      }
    }

    public void InitializeFromSave()
    {
      Init();
    }

    /// <summary>
    /// OverrideConversation runs first so the loop initializes the contents of whichever
    /// conversation ends up assigned.
    /// </summary>
    private void Init()
    {
      OverrideConversation();

      //Initialize the conversations we are overriding with.
      for (int i = 0; i < conversationContent.contents.Length; ++i)
      {
        conversationContent.contents[i].ContractInitialize(Combat);
      }
    }


    /// <summary>
    /// True unless the id equals NO_DIALOGUE ignoring case: "NONE" gives false, while null or an
    /// empty id gives true, and OverrideConversation then uses the default auto-complete bucket.
    /// </summary>
    private bool OverrideDialogue
    {
      get
      {
        return String.Compare(this.overrideAutoCompleteDialogueId, NO_DIALOGUE, true) != 0;
      }
    }


    /// <summary>
    /// Returns false and keeps the current conversation when overriding is disabled or nothing is
    /// found; otherwise replaces conversationContent and initializes it.
    /// </summary>
    public Boolean OverrideConversation()
    {
      if (OverrideDialogue == false)
      {
        return false;
      }

      string ourDialogBucketDefId = this.overrideAutoCompleteDialogueId;

      //if we have the name, but no overrideDialogue, find it. Used for backwards compatability.
      if (String.IsNullOrEmpty(ourDialogBucketDefId))
      {
        // An empty id falls back to the shared auto-complete dialogue bucket id.
        ourDialogBucketDefId = DialogueGameLogic.autoCompleteDialogueBucketDefId;
      }

      ConversationContent overrideConvCont = null;

      //try to find it in the item registry.
      DialogueGameLogic dialogGameLogic = Combat.ItemRegistry.GetItemByGUID<DialogueGameLogic>(ourDialogBucketDefId);
      // The id is first tried as the GUID of a DialogueGameLogic in the scene; if none matches, it
      // is treated as a dialogue bucket def id and one random conversation is picked from that
      // bucket.
      if (dialogGameLogic != null)
      {
        overrideConvCont = dialogGameLogic.conversationContent;

      }
      else
      {
        overrideConvCont = Combat.DataManager.DialogBucketDefs.Get(ourDialogBucketDefId).GetRandomConvo();
      }

      if (overrideConvCont == null)
      {
        return false;
      }

      this.conversationContent = overrideConvCont;
      this.conversationContent.ContractInitialize(Combat);
      return true;
    }

    private void OnObjectiveChanged(MessageCenterMessage message)
    {
      this.QueueCheckAutoComplete();
    }

    public void QueueCheckAutoComplete()
    {
      this.checkAutoCompleteFlag = true;
    }

    private void CheckAutoComplete()
    {
      //Make sure we don't loop back on ourselves if there is weirdness.
      this.checkAutoCompleteFlag = false;

      // Clearing the flag before evaluating means a message arriving during the check queues a
      // fresh check for a later frame instead of being lost.
      if (TriggeringObjectiveStatus.CheckTriggeringObjectiveList(this, this.DisplayName, triggeringObjectiveList, Combat) == true)
      {
        this.AutoComplete();
      }
    }


    /// <summary>
    /// Fires once per trigger: all listed objectives are completed, the mission-success dialogue is
    /// adjusted, then the AutoComplete message is queued.
    /// </summary>
    private void AutoComplete()
    {
      LogMessage("AutoComplete logic firing.");

      // Unsubscribing first means objective messages raised by the completions below no longer
      // reach OnObjectiveChanged, so they cannot queue another check.
      this.SubscribeToMessages(false);

      for (int i = 0; i < completeObjectiveList.Count; ++i)
      {
        completeObjectiveList[i].CompleteObjective(true, Combat, this.DisplayName);
      }

      // Both conditions must hold. With overwriteMissionCompleteWhenAutoComplete set, our
      // conversation replaces the success dialogue's; otherwise it is assigned only if that
      // dialogue has none, or inserted before the existing content.
      if (OverrideDialogue == true
          && overrideDialogueWhenAutoComplete == true)
      {
        DialogueGameLogic overrideDialogue = Combat.ItemRegistry.GetItemByGUID<DialogueGameLogic>(DialogueGameLogic.missionSuccessDialogueGuid);
        if (this.overwriteMissionCompleteWhenAutoComplete == true)
        {
          overrideDialogue.conversationContent = this.conversationContent;
        }
        else
        {
          if (overrideDialogue.conversationContent == null)
          {
            overrideDialogue.conversationContent = this.conversationContent;
          }
          else
          {
            overrideDialogue.conversationContent.InsertBefore(this.conversationContent);
          }
        }
      }

      // Queued through the load-aware queue rather than acted on here, carrying this object's
      // GUID.
      EncounterLayerParent.EnqueueLoadAwareMessage(new AutoComplete(encounterObjectGuid));
    }

    /// <summary>
    /// Collects the base entries, a missing-field entry when inheritStateFromParent is off, and
    /// each triggering and completion entry's own validation results. The dialogue check only logs
    /// a warning and adds no entry.
    /// </summary>
    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
    {
      List<EncounterObjectValidationEntry> result = base.Validate(encounterObjectDict);

      if (inheritStateFromParent == false)
      {
        EncounterObjectValidationEntry prefabMissingEntry = EncounterObjectValidationEntry.MissingRequiredField(this, this.DisplayName, "inheritStateFromParent");
        result.Add(prefabMissingEntry);
      }

      for (int i = 0; i < triggeringObjectiveList.Count; ++i)
      {
        TriggeringObjectiveStatus tos = triggeringObjectiveList[i];
        result.AddRange(tos.Validate(encounterObjectDict, this, this.DisplayName));
      }

      for (int i = 0; i < completeObjectiveList.Count; ++i)
      {
        AutoCompleteObjective ao = completeObjectiveList[i];
        result.AddRange(ao.Validate(encounterObjectDict, this, this.DisplayName));
      }

      // An AutoComplete that is not on the EncounterLayerData object would otherwise also rewrite
      // the mission-success dialogue.
      if ( GetComponent<EncounterLayerData>() == null
        && this.overrideDialogueWhenAutoComplete == true)
      {
        this.LogWarning($"overrideDialogueWhenAutoComplete should probably be unchecked when the AutoComplete is not the EncounterLayerData's AutoComplete");
      }

      return result;
    }

    #region Serialization

    public override Int32 Size()
    {
      return base.Size();
    }

    /// <summary>
    /// Always saved, though Save and Load add nothing beyond the base state.
    /// </summary>
    public override Boolean ShouldSave()
    {
      return true;
    }

    public override void Save(SerializationStream stream)
    {
      base.Save(stream);
    }

    public override void Load(SerializationStream stream)
    {
      base.Load(stream);
    }

    public override String ToJSON()
    {
      return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(String json)
    {
      JSONSerializationUtility.FromJSON(this, json);
    }

    public override String GenerateJSONTemplate()
    {
      return JSONSerializationUtility.ToJSON(new AutoCompleteGameLogic());
    }

    #endregion

    #region Logging
    /// <summary>
    /// Centralized Logging for contract objectives. Needed to include DisplayName, or the name of this object before being overwrittein
    /// </summary>
    public void LogObjective(String info, string loggerName = "EncounterLogic.ContractObjective")
    {
      // The message is prefixed with the Unity object name and logged at debug level through the
      // named logger.
      String message = $"[{this.name}] - {info}";
      Logger logger = ZENVORIA.Logging.Logger.GetLogger(loggerName, LogLevel.Debug);
      logger.LogDebug(message, this);
    }

    #endregion
  }
}
