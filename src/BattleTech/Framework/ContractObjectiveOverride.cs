/*
 * Describes a contract objective as shown to players: the referenced objective, title and
 * description text, whether it is primary, which team it belongs to and the GUIDs of the
 * objectives it groups. SetContractContext binds a Contract and interpolates both strings;
 * GetTitle and GetDescription return cached Text and interpolate again when the cache is empty.
 * Each instance subscribes to language-change messages, which clear the cache; the subscription
 * holds the instance weakly, and the finalizer passes it to a shared queue so the next
 * subscription removes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech.Common;
using Localize;
using UnityEngine;

namespace BattleTech.Framework
{
  [Serializable]
  public class ContractObjectiveOverride : Common.ICopyable<ContractObjectiveOverride>
  {
    public ContractObjectiveRef contractObjective;

    public String title;
    /// <summary>
    /// Cached interpolated title; null means it is rebuilt on the next GetTitle call. _Description
    /// works the same way.
    /// </summary>
    private Text _Title;

    public String description;
    private Text _Description;

    public bool isPrimary;
    public TeamController forPlayer;
    public List<String> objectiveGuids = new List<String>();

    /// <summary>
    /// GetTitle and GetDescription interpolate through this contract, so SetContractContext must
    /// have run before they are called with an empty cache.
    /// </summary>
    [NonSerialized] private Contract contract;
    [NonSerialized] private ReceiveMessageCenterMessage languageHandler;


    public void ExportContractFromEditor() { }
    public void ExportDetailsFromEditor(ContractObjectiveGameLogic logic) { }

    /// <summary>
    /// Both constructors subscribe, so every instance, including each copy, owns its own language
    /// handler.
    /// </summary>
    public ContractObjectiveOverride()
    {
      languageHandler = SubscribeToLanguageChanges(this);
    }

    public ContractObjectiveOverride(ContractObjectiveGameLogic contractObjectiveGameLogic)
    {
      this.contractObjective = new ContractObjectiveRef(contractObjectiveGameLogic);

      languageHandler = SubscribeToLanguageChanges(this);
    }

    /// <summary>
    /// The finalizer runs on the collector's thread, and the message center is not thread-safe, so
    /// it only queues its handler; the next subscription removes the queued handlers on the main
    /// thread.
    /// </summary>
    ~ContractObjectiveOverride()
    {
      if (languageHandler != null)
      {
        releasedLanguageHandlers.Enqueue(languageHandler);
      }
    }

    /// <summary>
    /// Shared by all instances; finalizers add handlers and SubscribeToLanguageChanges removes them
    /// from the message center.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentQueue<ReceiveMessageCenterMessage> releasedLanguageHandlers = new System.Collections.Concurrent.ConcurrentQueue<ReceiveMessageCenterMessage>();

    /// <summary>
    /// The handler holds its override weakly, so the message center does not keep the override
    /// alive. Returns null without a game instance.
    /// </summary>
    private static ReceiveMessageCenterMessage SubscribeToLanguageChanges(ContractObjectiveOverride target)
    {
      if (!ZENVORIA.LazySingletonBehavior<UnityGameInstance>.HasInstance)
      {
        return null;
      }
      MessageCenter messageCenter = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.MessageCenter;
      ReceiveMessageCenterMessage released;
      // Released handlers are removed before the new one is added, so stale subscriptions are
      // dropped whenever another override is created while a game instance exists.
      while (releasedLanguageHandlers.TryDequeue(out released))
      {
        messageCenter.RemoveSubscriber(MessageCenterMessageType.OnLanguageChanged, released);
      }
      // After the override is collected, Target is null and the handler does nothing until it is
      // removed.
      WeakReference weakTarget = new WeakReference(target);
      ReceiveMessageCenterMessage handler = msg =>
      {
        ContractObjectiveOverride owner = weakTarget.Target as ContractObjectiveOverride;
        if (owner != null) { owner.OnLanguageChanged(msg); }
      };
      messageCenter.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, handler);
      return handler;
    }


    public String GUID
    {
      get
      {
        if (contractObjective == null) { return String.Empty; }
        return contractObjective.EncounterObjectGuid;
      }
    }

    /// <summary>
    /// A null cache, left by construction or a language change, is filled by interpolating the
    /// stored title.
    /// </summary>
    public Text GetTitle()
    {
      if (_Title == null)
      {
        _Title = contract.Interpolate(title);
      }

      return _Title;
    }

    public Text GetDescription()
    {
      if (_Description == null)
      {
        _Description = contract.Interpolate(description);
      }

      return _Description;
    }

    /// <summary>
    /// Besides caching, the interpolated text is written back into title and description, so later
    /// interpolations, Copy and the mad-lib report all use the resolved strings.
    /// </summary>
    public void SetContractContext(Contract contract)
    {
      this.contract = contract;

      _Title = contract.Interpolate(title);
      _Description = contract.Interpolate(description);

      this.title = _Title.ToString(true);
      this.description = _Description.ToString(true);
    }

    /// <summary>
    /// Copy takes the current title and description strings but not the contract or cached Text, so
    /// SetContractContext is needed on the copy before its Get methods build text.
    /// </summary>
    public ContractObjectiveOverride Copy()
    {
      return new ContractObjectiveOverride()
      {
        contractObjective = new ContractObjectiveRef(this.contractObjective),
        title = this.title,
        description = this.description,
        isPrimary = this.isPrimary,
        forPlayer = this.forPlayer,
        objectiveGuids = Utilities.CopyUtils.CopyListByReference(this.objectiveGuids)
      };
    }

    public bool IsForPlayer(TeamController teamController)
    {
      // Compares the stored team directly with the given one using ==.
      return forPlayer == teamController;
    }

    internal bool ShouldIncludeInAfterActionReport()
    {
      return true;
    }

    /// <summary>
    /// Appends the description line, then the title line, at the given indent, followed by a blank
    /// line.
    /// </summary>
    internal void ToMadLibReport(StringBuilder madLibReport, int indentLevel)
    {
      string indentionText = SimGameEventDef.GetIndentionText(indentLevel);
      madLibReport.Append(SimGameEventDef.GetFieldLine(indentionText, "Description", description));
      madLibReport.Append(SimGameEventDef.GetFieldLine(indentionText, "Title", title));
      madLibReport.AppendLine();
    }

    /// <summary>
    /// Only the caches are cleared; the next GetTitle or GetDescription call interpolates again in
    /// the new language.
    /// </summary>
    private void OnLanguageChanged(MessageCenterMessage msg)
    {
      this._Title     = null;
      this._Description   = null;
    }
  }
}
