/*
 * Drives the turn-transition banner: "YOUR TURN", allied, neutral and enemy turn notices, and
 * "ENEMY CONTACT". It listens to combat message-center events, decides for each turn activation
 * whether and how to announce it, and keeps a secondary description line whose text is kept or
 * replaced by priority. Each banner shows at full alpha, then a graph coroutine stepped from
 * Update waits, publishes ReadyToMoveMessage for team turns, fades the banner out and clears the
 * description. The state shared across calls includes the last activated team, the last
 * interleaved mode, the current description priority and per-category suppression flags set by
 * action buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using ZENVORIA;
using ZENVORIA.Util;
using BattleTech.UI.TMProWrapper;
using BattleTech.Save;
using Localize;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Framework;

namespace BattleTech.UI {

  [UIModule.PrefabNameAttr("uixPrfPanl_TurnTransition")]
  public class TurnEventNotification : UIModule {
    public Image Hexes;
    public GameObject ContactImg;
    public LocalizableText NotificationText;
    public LocalizableText DescriptionText;

    /// <summary>
    /// Declaration order is the priority order that SetDescriptionText compares. Every value after
    /// ColorGoldBoundary is drawn in gold.
    /// </summary>
    enum EventPriority {
      None,
      NewPhase,
      Reserve,
      NewRound,
      ColorGoldBoundary,
      GameBegin,
      EnterCombat,
      ExitCombat,
      Surprise
    }

    /// <summary>
    /// Priority of the description text now shown. ClearDescriptionText resets it to None once a
    /// banner has faded out.
    /// </summary>
    private EventPriority currentPriority = EventPriority.None;
    /// <summary>
    /// The TurnDirector interleaved mode seen at the last team notification, used to detect when
    /// combat is entered or left.
    /// </summary>
    private bool wasInterleaved = false;
    /// <summary>
    /// Stays false until the first team notification, so that notification can read "MISSION
    /// START".
    /// </summary>
    private bool hasBegunGame = false;

    /// <summary>
    /// GUID of the last turn actor that received a notification check. A repeat activation of the
    /// same actor is handled differently in OnTurnActorActivate.
    /// </summary>
    private string prevTeamGUID = "UNSET";

    private CombatGameState Combat;
    internal CombatHUD HUD;

    [SerializeField]
    public UIColorRef FriendlyHex;

    [SerializeField]
    public UIColorRef EnemyHex;

    public Color FriendlyHexColor {
      get { return this.FriendlyHex.color; }
    }

    public Color EnemyHexColor {
      get { return this.EnemyHex.color; }
    }

    public CombatHUDTeamLogoDisplay logoDisplay { get; private set; }

    /// <summary>
    /// The single running dismiss sequence. Assigning a new one drops the old one, and each
    /// sequence sets it back to null when it finishes.
    /// </summary>
    GraphCoroutines.GraphCoroutine dismissCoroutine;

    private HostilityMatrix HostilityMatrix {
      get {
        return this.Combat.HostilityMatrix;
      }
    }

    /// <summary>
    /// Must run before any message arrives, because collectFadableObjects builds the color tables
    /// that every show and fade path reads.
    /// </summary>
    public void Init(CombatGameState Combat, CombatHUD HUD) {
      this.Combat = Combat;
      this.HUD = HUD;

      // The logo display is looked up among inactive children as well. ShowTeamNotification and
      // ShowFirstContact use it without a null check.
      logoDisplay = GetComponentInChildren<CombatHUDTeamLogoDisplay>(true);
      if (logoDisplay != null) logoDisplay.Init(HUD);

      this.collectFadableObjects();
      // Subscribes here. OnCombatGameDestroyed passes false to remove the same handlers.
      this.SubscribeMessages(true);

      this.Visible = false;
    }

    public void OnCombatGameDestroyed() {
      this.SubscribeMessages(false);
    }

    /// <summary>
    /// The bool decides whether each handler is added or removed, so subscribing and unsubscribing
    /// use the same list.
    /// </summary>
    private void SubscribeMessages(bool subscribe) {
      this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivate, new ReceiveMessageCenterMessage(this.OnTurnActorActivate), subscribe);
      this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnFirstContact, new ReceiveMessageCenterMessage(this.OnFirstContact), subscribe);
      this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActionButtonResultMessage, new ReceiveMessageCenterMessage(this.OnActionButtonResult), subscribe);
      this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ReserveActorInvocation, new ReceiveMessageCenterMessage(this.OnReserve), subscribe);
      this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnPhaseEnd, new ReceiveMessageCenterMessage(this.OnPhaseEnd), subscribe);
      this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnRoundEnd, new ReceiveMessageCenterMessage(this.OnRoundEnd), subscribe);
    }

    /// <summary>
    /// Suppression flags that action buttons set. They are checked before the allied, neutral and
    /// enemy turn banners and the contact banner are shown, and the local player's own turn ignores
    /// them.
    /// </summary>
    private bool isNeutralTurnSuppressed = false;
    private bool isFriendlyTurnSuppressed = false;
    private bool isEnemyTurnSuppressed = false;
    private bool isEnemyContactSuppressed = false;
    /// <summary>
    /// The All button applies the same action to all four categories. An action other than Supress
    /// or Reset only logs an error and leaves the flag unchanged.
    /// </summary>
    private void OnActionButtonResult(MessageCenterMessage message) {
      ActionButtonResultMessage actionMessage = message as ActionButtonResultMessage;

      // neutral
      if (actionMessage.button == ActionButtonIdentifier.NeutralTurns || actionMessage.button == ActionButtonIdentifier.All) {
        if (actionMessage.action == ActionButtonAction.Supress) {
          isNeutralTurnSuppressed = true;
        } else if (actionMessage.action == ActionButtonAction.Reset) {
          isNeutralTurnSuppressed = false;
        } else {
          Debug.LogError("Error taking action on Neutral Team Event Notifications");
        }
      }

      // friendly
      if (actionMessage.button == ActionButtonIdentifier.FriendlyTurns || actionMessage.button == ActionButtonIdentifier.All) {
        if (actionMessage.action == ActionButtonAction.Supress) {
          isFriendlyTurnSuppressed = true;
        } else if (actionMessage.action == ActionButtonAction.Reset) {
          isFriendlyTurnSuppressed = false;
        } else {
          Debug.LogError("Error taking action on Friendly Team Event Notifications");
        }
      }

      // enemy
      if (actionMessage.button == ActionButtonIdentifier.EnemyTurns || actionMessage.button == ActionButtonIdentifier.All) {
        if (actionMessage.action == ActionButtonAction.Supress) {
          isEnemyTurnSuppressed = true;
        } else if (actionMessage.action == ActionButtonAction.Reset) {
          isEnemyTurnSuppressed = false;
        } else {
          Debug.LogError("Error taking action on Friendly Team Event Notifications");
        }
      }

      // enemy contact
      if (actionMessage.button == ActionButtonIdentifier.EnemyContact || actionMessage.button == ActionButtonIdentifier.All) {
        if (actionMessage.action == ActionButtonAction.Supress) {
          isEnemyContactSuppressed = true;
        } else if (actionMessage.action == ActionButtonAction.Reset) {
          isEnemyContactSuppressed = false;
        } else {
          Debug.LogError("Error taking action on Friendly Team Event Notifications");
        }
      }
    }

    /// <summary>
    /// All Image, RawImage, SVGImage and LocalizableText components under this banner, faded
    /// together by setNotificationAlpha.
    /// </summary>
    private List<Graphic> graphicList;
    /// <summary>
    /// Full-alpha color for each graphic. Fading scales only the alpha, and the Hexes entry is
    /// overwritten with the team color before each banner.
    /// </summary>
    private Dictionary<UnityEngine.Object, Color> originalColors;

    private void collectFadableObjects() {
      this.originalColors = new Dictionary<UnityEngine.Object, Color>();
      this.graphicList = new List<Graphic>();
      this.graphicList.AddRange(this.GetComponentsInChildren<Image>(true));
      this.graphicList.AddRange(this.GetComponentsInChildren<RawImage>(true));
      this.graphicList.AddRange(this.GetComponentsInChildren<SVGImporter.SVGImage>(true));
      this.graphicList.AddRange(this.GetComponentsInChildren<LocalizableText>(true));

      // The colors recorded here become the baseline for every later fade.
      for(int i = 0; i < this.graphicList.Count; i++) {
        Graphic graphic = this.graphicList[i];
        this.originalColors[graphic] = graphic.color;
      }
    }

    /// <summary>
    /// A suppressed contact returns at once, so no camera move, no banner and no report message are
    /// produced.
    /// </summary>
    public void OnFirstContact(MessageCenterMessage message) {
      if (isEnemyContactSuppressed) return;
      // Zooming uses the detected enemies of the local team's first unit and moves to the first
      // one still alive. When every detected enemy is dead, the camera stays put.
      if (ActiveOrDefaultSettings.CloudSettings.zoomToNewContacts) {
        List<AbstractActor> enemyList = Combat.LocalPlayerTeam.units[0].GetDetectedEnemyUnits();
        enemyList.RemoveAll((AbstractActor x) => x.IsDead);
        if (enemyList.Count > 0) {
          CameraControl.Instance.SetMovingToGroundPos(enemyList[0].CurrentPosition, 0.95f);
        }
      }
      ShowFirstContact();

      ReportFirstContactMessage reportMessage = new ReportFirstContactMessage(Combat.ActiveContract);
      dem.PublishMessage(reportMessage);
    }

    /// <summary>
    /// Lower-priority text never replaces higher-priority text. For example, with NEW ROUND
    /// pending, a later NEW PHASE is ignored until the banner has faded and the priority is back to
    /// None.
    /// </summary>
    private void SetDescriptionText(string description, EventPriority priority, params object[] args) {
      if (priority >= this.currentPriority) {
        this.DescriptionText.SetText(description, args);
        this.currentPriority = priority;

        // GameBegin, EnterCombat, ExitCombat and Surprise are gold. NewRound and every value below
        // it are medium gray.
        if (this.currentPriority > EventPriority.ColorGoldBoundary) {
          this.DescriptionText.color = uiManager.UIColorRefs.gold;
        } else {
          this.DescriptionText.color = uiManager.UIColorRefs.medGray;
        }
      }
    }

    /// <summary>
    /// Resets the priority to None so the next event of any priority can write text.
    /// </summary>
    private void ClearDescriptionText() {
      this.DescriptionText.SetText("");
      this.currentPriority = EventPriority.None;
      this.DescriptionText.color = uiManager.UIColorRefs.medGray;
    }

    /// <summary>
    /// A reserve by the local team reads "RESERVED". Other reserves are worded by the team's
    /// relation to the local team, and a target that is not a team sets no text.
    /// </summary>
    private void OnReserve(MessageCenterMessage message) {
      ReserveActorInvocation actorMessage = message as ReserveActorInvocation;
      if (actorMessage != null) {
        if (actorMessage.targetGUID == this.Combat.LocalPlayerTeamGuid) {
          SetDescriptionText("RESERVED", EventPriority.Reserve);
        } else {
          Team team = Combat.TurnDirector.GetTurnActorByUniqueId(actorMessage.targetGUID) as Team;
          if (team != null) {
            if (Combat.LocalPlayerTeam.IsEnemy(team)) {
              SetDescriptionText("ENEMY RESERVED", EventPriority.Reserve);
            } else if (Combat.LocalPlayerTeam.IsFriendly(team)) {
              SetDescriptionText("ALLY RESERVED", EventPriority.Reserve);
            } else {
              SetDescriptionText("NEUTRAL RESERVED", EventPriority.Reserve);
            }
          }
        }
      }
    }

    /// <summary>
    /// These text updates only stage a description. It appears with the next team notification
    /// unless something of higher priority has been staged first.
    /// </summary>
    private void OnPhaseEnd(MessageCenterMessage message) {
      SetDescriptionText("NEW PHASE", EventPriority.NewPhase);
    }

    private void OnRoundEnd(MessageCenterMessage message) {
      SetDescriptionText("NEW ROUND", EventPriority.NewRound);
    }

    /// <summary>
    /// Teams that are not AI always get a banner. An AI team needs an alerted lance, then either an
    /// unused unit that is not a turret or a turret within firing range of an enemy.
    /// </summary>
    private bool ShouldShowNotification(Team team) {
      // Every check after this point applies only to AI teams.
      if (!(team is AITeam)) {
        return true;
      }

      bool hasAlertedUnits = false;
      // if none of the team's lances have alerted units, the team hasn't been activated yet
      for(int i = 0; i < team.lances.Count; i++) {
        if(team.lances[i].IsAlerted) {
          hasAlertedUnits = true;
          break;
        }
      }
      if(!hasAlertedUnits) {
        return false;
      }

      // Enemy positions are needed only for the turret range test below.
      List<AbstractActor> enemies = Combat.GetAllEnemiesOf(team);
      List<AbstractActor> allyUnitsThatCanMove = team.GetUnusedUnitsForCurrentPhase();
      for (int i = 0; i < allyUnitsThatCanMove.Count; i++) {
        // A single unused unit that is not a turret is enough to show the banner.
        if (!(allyUnitsThatCanMove[i] is Turret)) {
          return true;
        }
        // A turret counts only if it has a weapon and some enemy's intended position lies within
        // that weapon's LongRange.
        Turret turret = allyUnitsThatCanMove[i] as Turret;
        Weapon longestRangedWeapon = (turret).GetLongestRangeWeapon(false, false);
        if (longestRangedWeapon == null) {
          continue;
        }
        for (int j = 0; j < enemies.Count; j++) {
          // Example: a LongRange of 500 with an enemy at distance 480 returns true, while at 520
          // that turret alone does not.
          if (Vector3.Distance(enemies[j].CurrentIntendedPosition, (turret).CurrentPosition) < longestRangedWeapon.LongRange) {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Announces a new turn actor, or a change of interleaved mode, with a banner chosen by its
    /// relation to the local player. A repeat activation of the local player's team is handled
    /// separately.
    /// </summary>
    public void OnTurnActorActivate(MessageCenterMessage message) {
      TurnActorActivateMessage msg = message as TurnActorActivateMessage;
      if (msg != null) {
        Team team = this.Combat.Teams.Find(x => x.GUID == msg.TurnActorGUID);
        // A new team GUID or a flip in interleaved mode counts as a fresh turn. prevTeamGUID is
        // updated even when the banner is then held back.
        if (msg.TurnActorGUID != this.prevTeamGUID || this.wasInterleaved != this.Combat.TurnDirector.IsInterleaved) {
          this.prevTeamGUID = msg.TurnActorGUID;
          // The local player's turn is always announced, with no ShouldShowNotification check and
          // no suppression flag.
          if (team.IsLocalPlayer) {
            ShowPlayerTeamNotify(team);
          } else if (this.HostilityMatrix.IsLocalPlayerFriendly(team)) {
            if (ShouldShowNotification(team)) {
              ShowFriendlyTeamNotify(team);
            }
          } else if (this.HostilityMatrix.IsLocalPlayerNeutral(team)) {
            if (ShouldShowNotification(team)) {
              ShowNeutralTeamNotify(team);
            }
          } else {
            if (ShouldShowNotification(team)) {
              ShowEnemyTeamNotify(team);
            }
          }
        } else if (msg.TurnActorGUID == this.Combat.LocalPlayerTeam.GUID) {
          // In interleaved mode each of the player's turns is announced again.
          if (this.Combat.TurnDirector.IsInterleaved) { // on 2nd and subsequent interleaved player turns
            ShowPlayerTeamNotify(team);
          } else {
            // Outside interleaved mode, a repeat activation shows no banner and only publishes
            // ReadyToMoveMessage after the 0.5-second wait.
            this.dismissCoroutine = new GraphCoroutines.GraphCoroutine(this.DelayedReadyToMoveCoroutine(team));
          }
        }
      }
    }

    /// <summary>
    /// Any selected actor is deselected before the player's turn banner appears.
    /// </summary>
    private void ShowPlayerTeamNotify(Team team) {
      if (this.HUD.SelectedActor != null) {
        this.HUD.SelectionHandler.DeselectActor(this.HUD.SelectedActor);
      }
      ShowTeamNotification(team, this.FriendlyHexColor, "YOUR TURN", AudioEventList_ui.ui_phase_turn_me);
      AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_turn", null, null);
    }

    private void ShowFriendlyTeamNotify(Team team) {
      if(!isFriendlyTurnSuppressed) {
        ShowTeamNotification(team, this.FriendlyHexColor, "ALLIED TURN", AudioEventList_ui.ui_phase_turn_you);
        AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_turn", null, null);
      }
    }

    private void ShowNeutralTeamNotify(Team team) {
      if (!isNeutralTurnSuppressed) {
        ShowTeamNotification(team, this.FriendlyHexColor, "NEUTRAL TURN", AudioEventList_ui.ui_phase_turn_you);
      }
    }

    private void ShowEnemyTeamNotify(Team team) {
      if (!isEnemyTurnSuppressed) {
        AITeam aiTeam = team as AITeam;
        // An AI team that is deferring its turn gets no banner, unless the game is interleaved.
        if (aiTeam == null || Combat.TurnDirector.IsInterleaved || !aiTeam.IsDeferringTurn) {
          ShowTeamNotification(team, this.EnemyHexColor, "ENEMY TURN", AudioEventList_ui.ui_phase_turn_you);
          AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "enemy_turn", null, null);
        }
      }
    }

    /// <summary>
    /// Sets the banner's colors, logo and text, plays the sound, stages the description, shows the
    /// banner and starts the dismiss sequence, which publishes ReadyToMoveMessage for this team.
    /// </summary>
    private void ShowTeamNotification(Team team, Color hexColor, string notificationText, AudioEventList_ui audioEvent) {
      // Only the stored baseline changes, so the new hex color appears through
      // setNotificationAlpha in ShowNotification.
      this.originalColors[this.Hexes] = hexColor;
      this.logoDisplay.gameObject.SetActive(true);
      this.logoDisplay.DisplayedTeam = team;
      this.ContactImg.SetActive(false);
      this.NotificationText.SetText(notificationText);

      this.HUD.PlayAudioEvent(audioEvent);
      // Marks the AI team as waiting for this notification to finish.
      if (team is AITeam aiTeam) {
        aiTeam.WaitingForNotificationCompletion = true;
      }

      // Description rules in order: "MISSION START" for the first banner in round 1 or earlier,
      // then a pending NEW ROUND turned into entering combat, exiting combat or the round number,
      // then a pending NEW PHASE turned into the phase name.
      if (!hasBegunGame && Combat.TurnDirector.CurrentRound <= 1) {
        SetDescriptionText("MISSION START", EventPriority.GameBegin);
      } else if (currentPriority == EventPriority.NewRound) {
        // Compares the previous mode with the current one. For example, a round ends, the last
        // banner was not interleaved and the director is now interleaved, so the text reads
        // "ENTERING COMBAT".
        if (!wasInterleaved && Combat.TurnDirector.IsInterleaved) {
          SetDescriptionText("ENTERING COMBAT", EventPriority.EnterCombat);
        } else if (wasInterleaved && !Combat.TurnDirector.IsInterleaved) {
          SetDescriptionText("EXITING COMBAT", EventPriority.ExitCombat);
        } else {
          SetDescriptionText("ROUND {0}", EventPriority.NewRound, Combat.TurnDirector.CurrentRound);
        }
      } else if (currentPriority == EventPriority.NewPhase) {
        SetDescriptionText(
          Strings.T("PHASE {0}", AbstractActor.InitiativeToString(Combat.TurnDirector.CurrentPhase)),
          EventPriority.NewPhase
        );
      }

      // These flags are updated only after the text has been chosen, because the checks above
      // compare against their previous values.
      hasBegunGame = true;
      wasInterleaved = Combat.TurnDirector.IsInterleaved;

      this.ShowNotification();

      // Replaces any sequence still running, so an earlier team's remaining steps (its
      // ReadyToMoveMessage among them) do not run.
      this.dismissCoroutine = new GraphCoroutines.GraphCoroutine(this.WaitAndDismissCoroutine(team));
    }

    /// <summary>
    /// Shows the contact icon instead of the team logo, clears any staged description and uses the
    /// one-second dismiss sequence, which publishes no ReadyToMoveMessage.
    /// </summary>
    private void ShowFirstContact() {
      this.originalColors[this.Hexes] = this.EnemyHexColor;
      this.logoDisplay.gameObject.SetActive(false);
      this.ContactImg.SetActive(true);
      ClearDescriptionText();
      this.NotificationText.SetText("ENEMY CONTACT");

      this.HUD.PlayAudioEvent(AudioEventList_ui.ui_objective_add);
      this.ShowNotification();
      this.dismissCoroutine = new GraphCoroutines.GraphCoroutine(this.WaitAndDismissCoroutine(1));
    }

    /// <summary>
    /// Restores every collected graphic to its baseline color.
    /// </summary>
    internal void ShowNotification() {
      this.Visible = true;
      setNotificationAlpha(1.0f);
    }

    internal void setNotificationAlpha(float alpha) {
      // A zero or negative alpha hides the whole module instead of changing colors.
      if(alpha <= 0.0f) {
        this.Visible = false;
        return;
      }

      for(int i = 0; i < this.graphicList.Count; i++) {
        Graphic graphic = this.graphicList[i];
        Color originalColor = this.originalColors[graphic];
        // Scales the baseline alpha. For example, an original alpha of 0.8 at an alpha of 0.5
        // becomes 0.4.
        graphic.color = new Color(originalColor.r, originalColor.g, originalColor.b, originalColor.a * alpha);
      }
    }

    /// <summary>
    /// Team dismiss sequence: wait up to 1.5 seconds, publish ReadyToMoveMessage, fade for 0.7
    /// seconds, then hold one more second in interleaved mode.
    /// </summary>
    private IEnumerable<GraphCoroutines.Instruction> WaitAndDismissCoroutine(Team team) {
      // Ends early when a key press hides the banner, so ReadyToMoveMessage goes out sooner.
      yield return GraphCoroutines.ControlFlow.Call(this.WaitForDismissWithTimeoutCoroutine(1.5f));

      // Sent before the fade starts, so the team can begin acting while the banner is still
      // fading.
      this.Combat.MessageCenter.PublishMessage(new ReadyToMoveMessage(team.GUID));
      yield return GraphCoroutines.ControlFlow.Call(this.FadeOutNotificationOverSecondsCoroutine(0.7f));

      if(Combat.TurnDirector.IsInterleaved) {
        yield return GraphCoroutines.ControlFlow.Call(this.WaitForSecondsCoroutine(1.0f));
      }

      this.dismissCoroutine = null;
    }

    /// <summary>
    /// Used for repeat activations of the local player's team, which show no banner.
    /// </summary>
    private IEnumerable<GraphCoroutines.Instruction> DelayedReadyToMoveCoroutine(Team team) {
      yield return GraphCoroutines.ControlFlow.Call(this.WaitForDismissWithTimeoutCoroutine(0.5f));
      this.Combat.MessageCenter.PublishMessage(new ReadyToMoveMessage(team.GUID));
      this.dismissCoroutine = null;
    }

    /// <summary>
    /// Contact dismiss sequence, which fades the banner without publishing a ReadyToMoveMessage.
    /// </summary>
    private IEnumerable<GraphCoroutines.Instruction> WaitAndDismissCoroutine(float seconds) {
      yield return GraphCoroutines.ControlFlow.Call(this.WaitForDismissWithTimeoutCoroutine(seconds));
      yield return GraphCoroutines.ControlFlow.Call(this.FadeOutNotificationOverSecondsCoroutine(0.7f));
      this.dismissCoroutine = null;
    }

    /// <summary>
    /// Ends after the given seconds, or at once when the banner is no longer visible.
    /// </summary>
    private IEnumerable<GraphCoroutines.Instruction> WaitForDismissWithTimeoutCoroutine(float seconds) {
      float startTime = Time.time;
      while(this.Visible && Time.time - startTime < seconds) {
        yield return null;
      }
    }

    /// <summary>
    /// Alpha falls linearly from 1 to 0. For example, at 0.35 seconds into a 0.7-second fade it is
    /// 0.5.
    /// </summary>
    private IEnumerable<GraphCoroutines.Instruction> FadeOutNotificationOverSecondsCoroutine(float seconds) {
      float startTime = Time.time;
      while(this.Visible && Time.time - startTime < seconds) {
        float elapsed = (Time.time - startTime) / seconds;
        float alpha = (1.0f - elapsed);
        this.setNotificationAlpha(alpha);

        yield return null;
      }

      // Always hides the banner and clears the description at the end, including when a key press
      // ended the loop early.
      this.setNotificationAlpha(0.0f);
      ClearDescriptionText();
    }

    /// <summary>
    /// Unlike the other waits, this one does not stop early when the banner is hidden.
    /// </summary>
    private IEnumerable<GraphCoroutines.Instruction> WaitForSecondsCoroutine(float seconds) {
      float startTime = Time.time;
      while(Time.time - startTime < seconds)  {
        yield return null;
      }
    }
    
    /// <summary>
    /// The dismiss sequences move forward only here, one step per frame while this module updates.
    /// </summary>
    protected override void Update() {
      base.Update();

      // Any key press hides the banner, which cuts short the running wait or fade.
      if(this.Visible && Input.anyKeyDown) {
        this.Visible = false;
      }

      if(this.dismissCoroutine != null) {
        this.dismissCoroutine.Update();
      }
    }
  }
}
