/*
 * Represents one side in a combat. It owns the side's units, lances, support units and command
 * abilities, and drives them through the turn structure by forwarding round and phase callbacks to
 * each unit and collecting the stack sequences they return. Morale is an int stat clamped by a
 * validator, and morale changes during play go through the three-argument ModifyMorale, which also
 * toggles inspiration when the CanInspire threshold is crossed. Visibility questions go to a child
 * SharedVisibilityCache hung under a parent that friendly teams share. Message subscriptions are
 * made at construction or in InitFromSave and removed in OnCombatGameDestroyed, and save support
 * is split between Save/Load stream data and Hydrate/Dehydrate reference lists whose keys must
 * agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech.Framework;
using BattleTech.Rendering;
using BattleTech.Serialization;
using BattleTech.UI;
using BattleTech.Save;
using BattleTech.Save.Test;
using fastJSON;

namespace BattleTech
{
	/// <summary>
	/// Extends TurnActor, so the round, phase and activation callbacks below are overrides; each
	/// one calls the base version first and then appends whatever every unit returns.
	/// </summary>
	[SerializableContract("Team")]
	public class Team : TurnActor, IAIOrderEndpoint, ITaggedItem, IGuid
	{
		/// <summary>
		/// Order matters here. ShareVisionWithAlliance must be set before InitVisibilityCaches
		/// reads it, and InitStats must add the Morale stat before its validator is attached.
		/// LocalPlayerControlsTeam is fixed once from a GUID match against the combat's local
		/// player GUID, while IsLocalPlayer compares against the combat's current local team on
		/// every read.
		/// </summary>
		public Team(string name, Color teamColor, string GUID, TeamController teamController, bool shareVisionWithAlliance, CombatGameState combat, int? initialMorale = null) : base(GUID, combat)
		{
			this.Name = name;
			this.TeamColor = teamColor;
			this.TeamController = teamController;
			this.PlayerControlsTeam = true;
			this.LocalPlayerControlsTeam = (GUID == combat.LocalPlayerTeamGuid);
			this.ShareVisionWithAlliance = shareVisionWithAlliance;
			this.BehaviorVariables = new BehaviorVariableScope();
			this.units = new List<AbstractActor>();
			this.lances = new List<Lance>();
			// Takes the next value of a static counter shared by all Team instances; within this
			// class the index only feeds OffScreenPosition.
			this.thisTeamIndex = Team.teamsCreated;
			Team.teamsCreated++;
			this.InitStats(initialMorale);
			this.InitVisibilityCaches();
			this.SetupTeamAbilities();
			this.SubscribeToMessages();
		}

		/// <summary>
		/// Rewires runtime state after a save load. The stats return with the serialized stat
		/// collection, so InitStats is skipped, but the morale clamp, the visibility caches, fresh
		/// empty ability and support lists, and the message subscriptions are rebuilt here.
		/// </summary>
		public virtual void InitFromSave()
		{
			this.InitStatValidators();
			this.InitVisibilityCaches();
			this.SetupTeamAbilities();
			this.SubscribeToMessages();
		}

		/// <summary>
		/// Every handler registered here is removed in OnCombatGameDestroyed. Removal there builds
		/// new delegate instances, which still match because C# delegate equality compares target
		/// and method.
		/// </summary>
		public virtual void SubscribeToMessages()
		{
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAbilityInvoked, new ReceiveMessageCenterMessage(this.OnAbilityInvoked));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnVisibilityIncreased, new ReceiveMessageCenterMessage(this.OnVisibilityIncreased));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnObjectiveSucceeded));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage(this.OnObjectiveFailed));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.DebugModifyStatMessage, new ReceiveMessageCenterMessage(this.DebugModifyStatMessageHandler));
		}

		/// <summary>
		/// Uses the supplied morale, or the active morale def's default when none is given. The
		/// starting value is stored before the validator is attached, so it is not clamped; later
		/// writes are.
		/// </summary>
		protected void InitStats(int? morale)
		{
			int initialMorale = (morale != null) ? morale.Value : this.Combat.Constants.GetActiveMoraleDef(this.Combat).MoraleInitialDefault;
			this.statCollection.AddStatistic<int>("Morale", initialMorale);
			this.statCollection.AddStatistic<bool>("MoraleSuppression", false);
			this.InitStatValidators();
		}

		/// <summary>
		/// Returns the active contract's MoraleOverride when there is a contract and it sets one,
		/// otherwise the morale def's initial default. CollectSimGameBaseline compares this value
		/// against its thresholds.
		/// </summary>
		public int CompanyMorale
		{
			get
			{
				if (this.Combat.ActiveContract != null)
				{
					if (this.Combat.ActiveContract.MoraleOverride != null)
					{
						return this.Combat.ActiveContract.MoraleOverride.Value;
					}
				}
				return this.Combat.Constants.GetActiveMoraleDef(this.Combat).MoraleInitialDefault;
			}
		}

		/// <summary>
		/// Drops and re-adds the Morale stat with a new starting value. InitStatValidators then
		/// runs again so the new stat gets the clamp. CanInspire is not recomputed here; only
		/// ModifyMorale updates it.
		/// </summary>
		public void ReinitializeMorale(int? morale)
		{
			MoraleConstantsDef activeMoraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
			if (this.statCollection.ContainsStatistic("Morale"))
			{
				this.statCollection.RemoveStatistic("Morale");
			}
			int initialMorale = (morale != null) ? morale.Value : activeMoraleDef.MoraleInitialDefault;
			this.statCollection.AddStatistic<int>("Morale", initialMorale);
			this.InitStatValidators();
		}

		private void InitStatValidators()
		{
			this.statCollection.SetValidator<int>("Morale", new Statistic.Validator<int>(this.TeamMoraleValidator<int>));
		}

		/// <summary>
		/// Runs on each write to Morale and clamps the new value into [MoraleMin, MoraleMax]. It
		/// always returns true, so the clamped value is always accepted. Example: with min 0 and
		/// max 100, a write of 130 is stored as 100.
		/// </summary>
		public bool TeamMoraleValidator<T>(ref int newValue)
		{
			MoraleConstantsDef activeMoraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
			newValue = Mathf.Clamp(newValue, activeMoraleDef.MoraleMin, activeMoraleDef.MoraleMax);
			return true;
		}

		/// <summary>
		/// Builds up a value over failed rolls that were likely to succeed. Example: a failure at
		/// targetValue 0.8 adds (0.8 - 0.5) / 5 = 0.06. A failure at 0.5 or below adds nothing, and
		/// any success resets the value to zero.
		/// </summary>
		public virtual void ProcessRandomRoll(float targetValue, bool succeeded)
		{
			if (succeeded)
			{
				this.streakBreakingValue = 0f;
			}
			else if (targetValue > 0.5f)
			{
				float streakIncrease = targetValue - 0.5f;
				streakIncrease /= 5f;
				this.streakBreakingValue += streakIncrease;
			}
			if (Team.PrintDebugInfo)
			{
				Team.attackLogger.Log(string.Format("SBV: {0}", this.streakBreakingValue));
			}
		}

		public void SetSupportTeam(AITeam supportTeam)
		{
			this.SupportTeam = supportTeam;
		}

		/// <summary>
		/// Replaces the command ability, support unit and support weapon lists with new empty ones.
		/// It runs both at construction and in InitFromSave, so anything already in those lists is
		/// dropped.
		/// </summary>
		public void SetupTeamAbilities()
		{
			this.CommandAbilities = new List<Ability>();
			this.SupportUnits = new List<AbstractActor>();
			this.SupportWeapons = new List<Weapon>();
		}

		/// <summary>
		/// Checks each support unit as a Mech, Vehicle or Turret against its def's description ID
		/// and returns the first match. An unmatched ID is logged as an error and yields null, so
		/// callers must handle null.
		/// </summary>
		public AbstractActor FindSupportActor(string actorDef)
		{
			for (int i = 0; i < this.SupportUnits.Count; i++)
			{
				Mech mech = this.SupportUnits[i] as Mech;
				if (mech != null && mech.MechDef.Description.Id == actorDef)
				{
					return this.SupportUnits[i];
				}
				Vehicle vehicle = this.SupportUnits[i] as Vehicle;
				if (vehicle != null && vehicle.VehicleDef.Description.Id == actorDef)
				{
					return this.SupportUnits[i];
				}
				Turret turret = this.SupportUnits[i] as Turret;
				if (turret != null && turret.TurretDef.Description.Id == actorDef)
				{
					return this.SupportUnits[i];
				}
			}
			Team.attackLogger.LogError(string.Format("Team {0} can't find support actor {1}", this.Name, actorDef));
			return null;
		}

		/// <summary>
		/// Linear search by weapon def ID. It returns the first match, or logs an error and returns
		/// null.
		/// </summary>
		public Weapon FindSupportWeapon(string weaponDefID)
		{
			for (int i = 0; i < this.SupportWeapons.Count; i++)
			{
				if (this.SupportWeapons[i].weaponDef.Description.Id == weaponDefID)
				{
					return this.SupportWeapons[i];
				}
			}
			Team.attackLogger.LogError(string.Format("Team {0} : Error finding weapon {1} ", this.Name, weaponDefID));
			return null;
		}

		/// <summary>
		/// Example: for team GUID "T1" the first call returns "T1.SUPPORT.0" and the next
		/// "T1.SUPPORT.1". The counter is a saved member, so numbering carries on after a load.
		/// </summary>
		public string GetNextSupportUnitGuid()
		{
			string result = string.Format("{0}.SUPPORT.{1}", base.GUID, this.currentSupportUnitGUID);
			this.currentSupportUnitGUID++;
			return result;
		}

		public virtual float StreakBreakingValue
		{
			get
			{
				return this.streakBreakingValue;
			}
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public string Name { get; private set; }

		public Color TeamColor { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool PlayerControlsTeam { get; protected set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool LocalPlayerControlsTeam { get; private set; }

		public bool IsLocalPlayer
		{
			get
			{
				return Combat.LocalPlayerTeam == this;
			}
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool ShareVisionWithAlliance { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public TeamController TeamController { get; private set; }

		/// <summary>
		/// Resolves the faction lazily from the string factionID rather than the legacy Faction
		/// enum.
		/// </summary>
		public FactionValue FactionValue
		{
			get
			{
				// An empty factionID means the legacy enum has not been converted yet.
				// UpgradeToDataDrivenEnums fills it with the enum's name.
				if (string.IsNullOrEmpty(this.factionID))
				{
					this.UpgradeToDataDrivenEnums();
				}
				// The cached value is looked up again whenever its name no longer matches
				// factionID, so a changed ID takes effect on the next read.
				if (this.factionValue == null || this.factionValue.Name != this.factionID)
				{
					this.factionValue = FactionEnumeration.GetFactionByName(this.factionID);
				}
				return this.factionValue;
			}
			// Keeps the cache and factionID in step. The value must be non-null because its Name
			// is read.
			set
			{
				this.factionValue = value;
				this.factionID = this.factionValue.Name;
			}
		}

		/// <summary>
		/// Sums the positions of living units, optionally only those not yet activated this round.
		/// Example: two units at x = 10 and x = 30 give x = 20. With one unit its position comes
		/// back unchanged because the division is skipped, and with none the result is
		/// Vector3.zero.
		/// </summary>
		public Vector3 GetAverageUnitsPosition(bool onlyCheckUnusedUnits)
		{
			Vector3 averagePosition = Vector3.zero;
			int count = 0;
			for (int i = 0; i < this.units.Count; i++)
			{
				if (!this.units[i].IsDead)
				{
					if (!onlyCheckUnusedUnits || !this.units[i].HasActivatedThisRound)
					{
						averagePosition += this.units[i].CurrentPosition;
						count++;
					}
				}
			}
			if (count > 1)
			{
				averagePosition /= count;
			}
			return averagePosition;
		}

		/// <summary>
		/// A unit counts as moving while its MovingToPosition is non-null, whether or not it is
		/// alive.
		/// </summary>
		public bool AreAnyActorsMoving
		{
			get
			{
				for (int i = 0; i < this.units.Count; i++)
				{
					if (this.units[i].MovingToPosition != null)
					{
						return true;
					}
				}
				return false;
			}
		}

		public StatCollection StatCollection
		{
			get
			{
				return this.statCollection;
			}
		}

		public int Morale
		{
			get
			{
				return this.statCollection.GetValue<int>("Morale");
			}
		}

		/// <summary>
		/// While true, the three-argument ModifyMorale ignores every change, so morale holds its
		/// value for as long as the flag stays set.
		/// </summary>
		public bool IsMoraleSuppressed
		{
			get
			{
				return this.statCollection.GetValue<bool>("MoraleSuppression");
			}
			set
			{
				this.StatCollection.Set<bool>("MoraleSuppression", value);
			}
		}

		/// <summary>
		/// Recomputed only inside ModifyMorale, by comparing morale against the morale def's
		/// CanUseInspireLevel.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public bool CanInspire { get; private set; }

		/// <summary>
		/// Excluded from JSON but kept in save games, so a loaded team keeps its off-screen slot.
		/// </summary>
		[JsonIgnore]
		[SerializableMember(SerializationTarget.SaveGame)]
		private int thisTeamIndex { get; set; }

		/// <summary>
		/// Rotates a far-off point about the Y axis by 30 degrees per team index, so teams get
		/// separate spots on a circle of radius 9999.9. Index 0 sits on +X and index 3 is 90
		/// degrees round. Index 12 comes back to the same spot as index 0.
		/// </summary>
		public Vector3 OffScreenPosition
		{
			get
			{
				int teamIndex = this.thisTeamIndex;
				Quaternion rhs = Quaternion.Euler(0f, 30f * teamIndex, 0f);
				Vector3 vector = new Vector3(9999.9f, 0f, 0f);
				return rhs * vector;
			}
		}

		/// <summary>
		/// Reads through to the team's child visibility cache, so it needs InitVisibilityCaches to
		/// have run.
		/// </summary>
		public List<AbstractActor> PreviouslyDetectedEnemyUnits
		{
			get
			{
				return this.VisibilityCache.previouslyDetectedEnemyUnits;
			}
		}

		public TeamActivationSequence ActivationSequence { get; private set; }

		public List<Ability> CommandAbilities { get; private set; }

		public List<AbstractActor> SupportUnits { get; private set; }

		public List<Weapon> SupportWeapons { get; private set; }

		public AITeam SupportTeam { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		private int currentSupportUnitGUID { get; set; }

		/// <summary>
		/// Resolved once and cached. The player-1 merc faction takes player 1's merc heraldry and
		/// the player-2 merc faction takes player 2's; any other faction looks up its FactionDef
		/// and that def's heraldry in the combat's data manager. The cache is cleared by
		/// RefreshHeraldryDef and can be preset by HydrateHeraldryDef.
		/// </summary>
		public HeraldryDef HeraldryDef
		{
			get
			{
				if (this.myHeraldryDef == null)
				{
					var simulation = UnityGameInstance.BattleTechGame.Simulation;
					if (this.FactionValue.IsPlayer1sMercUnit)
					{
						this.myHeraldryDef = Team.GetPlayer1sMercUnitHeraldryDef();
					}
					else if (this.FactionValue.IsPlayer2sMercUnit)
					{
						this.myHeraldryDef = Team.GetPlayer2sMercUnitHeraldryDef();
					}
					else
					{
						FactionDef factionDefByEnum = FactionDef.GetFactionDefByEnum(Combat.DataManager, this.FactionValue.Name);
						this.myHeraldryDef = HeraldryDef.GetHeraldryDefForFactionDef(Combat.DataManager, factionDefByEnum);
					}
				}
				return this.myHeraldryDef;
			}
		}

		/// <summary>
		/// Fallback chain: with no game it returns null; with a sim game it returns the sim's
		/// stored heraldry. Otherwise it uses data manager heraldries, and null means nothing in
		/// the chain was found.
		/// </summary>
		public static HeraldryDef GetPlayer1sMercUnitHeraldryDef()
		{
			if (UnityGameInstance.BattleTechGame == null)
			{
				return null;
			}
			if (UnityGameInstance.BattleTechGame.Simulation != null)
			{
				return UnityGameInstance.BattleTechGame.Simulation.Player1sMercUnitHeraldryDef;
			}
			if (UnityGameInstance.BattleTechGame.DataManager != null && UnityGameInstance.BattleTechGame.DataManager.Heraldries != null)
			{
				// In an active network game only the multiplayer player-1 heraldry is tried.
				// Offline, a heraldry chosen in the active profile session comes before the
				// single-player skirmish default.
				if (UnityGameInstance.BattleTechGame.NetworkGameInstance != null && UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive())
				{
					if (UnityGameInstance.BattleTechGame.DataManager.Heraldries.Exists(HeraldryDef.HeraldryDef_MultiplayerPlayer1))
					{
						return UnityGameInstance.BattleTechGame.DataManager.Heraldries.Get(HeraldryDef.HeraldryDef_MultiplayerPlayer1);
					}
				}
				else
				{
					if (UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession != null && UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.MultiplayerHeraldry != null)
					{
						return UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.MultiplayerHeraldry;
					}
					if (UnityGameInstance.BattleTechGame.DataManager.Heraldries.Exists(HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer1))
					{
						return UnityGameInstance.BattleTechGame.DataManager.Heraldries.Get(HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer1);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same chain as player 1 but without the profile-session step. The network check only
		/// chooses which of the two IDs to look up.
		/// </summary>
		public static HeraldryDef GetPlayer2sMercUnitHeraldryDef()
		{
			if (UnityGameInstance.BattleTechGame == null)
			{
				return null;
			}
			if (UnityGameInstance.BattleTechGame.Simulation != null)
			{
				return UnityGameInstance.BattleTechGame.Simulation.Player2sMercUnitHeraldryDef;
			}
			if (UnityGameInstance.BattleTechGame.DataManager != null && UnityGameInstance.BattleTechGame.DataManager.Heraldries != null)
			{
				string text = (UnityGameInstance.BattleTechGame.NetworkGameInstance != null && UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive()) ? HeraldryDef.HeraldryDef_MultiplayerPlayer2 : HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer2;
				if (UnityGameInstance.BattleTechGame.DataManager.Heraldries.Exists(text))
				{
					return UnityGameInstance.BattleTechGame.DataManager.Heraldries.Get(text);
				}
			}
			return null;
		}

		/// <summary>
		/// Clears the cache and reads the property again, so resolution reruns against the current
		/// faction and game state.
		/// </summary>
		public void RefreshHeraldryDef()
		{
			this.myHeraldryDef = null;
			this.myHeraldryDef = this.HeraldryDef;
		}

		private HostilityMatrix HostilityMatrix
		{
			get
			{
				return Combat.HostilityMatrix;
			}
		}

		/// <summary>
		/// Runs one command ability named in the message. A missing ability or target, or an
		/// unhandled targeting type, returns early without cooldown or confirmation.
		/// </summary>
		protected void ActivateAbility(AbilityMessage msg)
		{
			Ability ability = this.CommandAbilities.Find((Ability x) => x.Def.Id == msg.abilityID);
			if (ability == null)
			{
				Team.abilityLogger.LogError("ActivateAbility: team " + this.DisplayName + " does not have ability " + msg.abilityID);
				return;
			}
			// Each targeting type passes different arguments: none, a resolved combatant, one
			// point, or two points. Spawn-position abilities use the same two-point form.
			switch (ability.Def.Targeting)
			{
			case AbilityDef.TargetingType.CommandInstant:
				ability.Activate(this, null);
				break;
			case AbilityDef.TargetingType.CommandTargetSingleEnemy:
			{
				ICombatant combatant = this.Combat.FindCombatantByGUID(msg.affectedObjectGuid, false);
				if (combatant == null)
				{
					Team.abilityLogger.LogError(string.Format("Team.ActivateAbility couldn't find target with guid {0}", msg.affectedObjectGuid));
					return;
				}
				ability.Activate(this, combatant);
				break;
			}
			case AbilityDef.TargetingType.CommandTargetSinglePoint:
				ability.Activate(this, msg.positionA);
				break;
			case AbilityDef.TargetingType.CommandTargetTwoPoints:
			case AbilityDef.TargetingType.CommandSpawnPosition:
				ability.Activate(this, msg.positionA, msg.positionB);
				break;
			default:
				Team.abilityLogger.LogError(string.Format("Team.ActivateAbility needs to add handling for targetingtype {0}", ability.Def.Targeting));
				return;
			}
			// Reached only after a successful activation. Every command ability gets a mini
			// cooldown, then an AbilityConfirmedMessage repeats the request's GUIDs, ability ID
			// and positions.
			this.CooldownAllAbilities();
			this.Combat.MessageCenter.PublishMessage(new AbilityConfirmedMessage(msg.actingObjectGuid, msg.affectedObjectGuid, msg.abilityID, msg.positionA, msg.positionB));
		}

		private void CooldownAllAbilities()
		{
			for (int i = 0; i < this.CommandAbilities.Count; i++)
			{
				this.CommandAbilities[i].ActivateMiniCooldown();
			}
		}

		/// <summary>
		/// Passes teardown to units and support units, unsubscribes every handler added in
		/// SubscribeToMessages, then empties the unit list. The support unit list is left as it is.
		/// </summary>
		public override void OnCombatGameDestroyed()
		{
			base.OnCombatGameDestroyed();
			for (int i = 0; i < this.units.Count; i++)
			{
				this.units[i].OnCombatGameDestroyed();
			}
			for (int j = 0; j < this.SupportUnits.Count; j++)
			{
				this.SupportUnits[j].OnCombatGameDestroyed();
			}
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAbilityInvoked, new ReceiveMessageCenterMessage(this.OnAbilityInvoked));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnVisibilityIncreased, new ReceiveMessageCenterMessage(this.OnVisibilityIncreased));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnObjectiveSucceeded));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage(this.OnObjectiveFailed));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.DebugModifyStatMessage, new ReceiveMessageCenterMessage(this.DebugModifyStatMessageHandler));
			this.units.Clear();
		}

		/// <summary>
		/// Joins the parent cache of the first friendly team that already has one; if no friendly
		/// team has one, this team creates a new parent. Each team then gets its own child cache
		/// under that parent, and ShareVisionWithAlliance is handed to the child.
		/// </summary>
		private void InitVisibilityCaches()
		{
			SharedVisibilityCache sharedVisibilityCache = null;
			List<Team> teams = this.Combat.Teams;
			for (int i = 0; i < teams.Count; i++)
			{
				Team team = teams[i];
				if (team.IsFriendly(this) && team.VisibilityCache != null && team.VisibilityCache.ParentCache != null)
				{
					sharedVisibilityCache = team.VisibilityCache.ParentCache;
					break;
				}
			}
			if (sharedVisibilityCache == null)
			{
				sharedVisibilityCache = new SharedVisibilityCache(this.Combat, this);
			}
			this.VisibilityCache = new SharedVisibilityCache(this, sharedVisibilityCache, this.ShareVisionWithAlliance);
			sharedVisibilityCache.AddChildCache(this.VisibilityCache);
		}

		/// <summary>
		/// Every team receives every ability message, and only the team whose GUID is the acting
		/// object goes on to activate. The message is cast with as and used without a null check.
		/// </summary>
		private void OnAbilityInvoked(MessageCenterMessage message)
		{
			AbilityMessage abilityMessage = message as AbilityMessage;
			if (abilityMessage.actingObjectGuid == base.GUID)
			{
				this.ActivateAbility(abilityMessage);
			}
		}

		/// <summary>
		/// Reacts to rising visibility only for the locally controlled team, and only for contacts
		/// this team itself spotted. Targets that resolve to a dead combatant are ignored.
		/// </summary>
		private void OnVisibilityIncreased(MessageCenterMessage message)
		{
			VisibilityLevelIncreasedMessage visibilityLevelIncreasedMessage = message as VisibilityLevelIncreasedMessage;
			ICombatant combatant = this.Combat.FindCombatantByGUID(visibilityLevelIncreasedMessage.TargetUnitGUID, false);
			if (combatant != null && combatant.IsDead)
			{
				return;
			}
			if (this.LocalPlayerControlsTeam && visibilityLevelIncreasedMessage.VisibilityLevelAndAttribution.SpottingTeamGUID == base.GUID)
			{
				// A target going from no visibility to any level is a fresh contact. The sensors
				// music cue fires at once, and the spotting unit's pilot callout is started one
				// second later through a coroutine on that unit's game representation.
				if (visibilityLevelIncreasedMessage.PreviousVisibilityLevelAndAttribution.VisibilityLevel == VisibilityLevel.None)
				{
					AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "enemy_on_sensors", null, null);
					// The spotting unit is looked up among this team's units by UID, and the
					// result is dereferenced without a null check.
					AbstractActor unitByUID = this.GetUnitByUID(visibilityLevelIncreasedMessage.VisibilityLevelAndAttribution.SpottingUnitGUID);
					if (unitByUID.GameRep != null)
					{
						unitByUID.GameRep.StartCoroutine(this.DelayEnemySpottedVO(unitByUID));
					}
				}
				// Music moves to the stress status only from the ambient, ambient-after-moving or
				// in-menus status; any other status is kept.
				if (visibilityLevelIncreasedMessage.VisibilityLevelAndAttribution.VisibilityLevel > VisibilityLevel.None && (AudioEventManager.musicCurrentMissionStatus == AudioSwitch_Mission_Status.ambient || AudioEventManager.musicCurrentMissionStatus == AudioSwitch_Mission_Status.ambient_hasmoved || AudioEventManager.musicCurrentMissionStatus == AudioSwitch_Mission_Status.in_menus))
				{
					AudioEventManager.SetMusicState(AudioEventManager.musicCurrentMusicState, AudioSwitch_Mission_Status.stress, AudioEventManager.musicCurrentPlayerState, false);
				}
			}
		}

		/// <summary>
		/// After one second, plays the first-blip callout, or the additional-blip callout if this
		/// actor already has HasSpottedEnemiesVO set. Once a first-blip callout actually plays,
		/// every unit on the team is marked, so later contacts use the additional variant.
		/// </summary>
		public IEnumerator DelayEnemySpottedVO(AbstractActor actor)
		{
			yield return new WaitForSeconds(1f);
			if (actor.HasSpottedEnemiesVO)
			{
				AudioEventManager.PlayPilotVO(VOEvents.EnemySpotted_Blip_Additional, actor, null, null, true);
			}
			else if (AudioEventManager.PlayPilotVO(VOEvents.EnemySpotted_Blip, actor, null, null, true))
			{
				foreach (AbstractActor abstractActor in this.units)
				{
					abstractActor.HasSpottedEnemiesVO = true;
				}
			}
			yield break;
		}

		public int MiscCombatantCount
		{
			get
			{
				return this.miscCombatants.Count;
			}
		}

		/// <summary>
		/// Returns 0 instead of throwing when the unit list is null.
		/// </summary>
		public int unitCount
		{
			get
			{
				if (this.units != null)
				{
					return this.units.Count;
				}
				return 0;
			}
		}

		/// <summary>
		/// Counts by runtime type and includes dead mechs.
		/// </summary>
		public int mechCount
		{
			get
			{
				if (this.units == null)
				{
					return 0;
				}
				int count = 0;
				for (int i = 0; i < this.units.Count; i++)
				{
					if (this.units[i] is Mech)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Counts by runtime type and includes dead vehicles.
		/// </summary>
		public int vehicleCount
		{
			get
			{
				if (this.units == null)
				{
					return 0;
				}
				int count = 0;
				for (int i = 0; i < this.units.Count; i++)
				{
					if (this.units[i] is Vehicle)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Adding a combatant that is already listed does nothing. Otherwise it flags the combat as
		/// having a new combatant and detaches the combatant from its previous team before listing
		/// it here and attaching it.
		/// </summary>
		public void AddCombatant(ICombatant combatant)
		{
			if (this.miscCombatants == null)
			{
				this.miscCombatants = new List<ICombatant>();
			}
			if (this.miscCombatants.Contains(combatant))
			{
				return;
			}
			this.Combat.combatantAdded = true;
			combatant.RemoveFromTeam();
			this.miscCombatants.Add(combatant);
			combatant.AddToTeam(this);
		}

		/// <summary>
		/// Adding a unit that is already listed does nothing. Otherwise the unit is listed,
		/// attached to this team, and has the combat's combatant-added flag set.
		/// </summary>
		public void AddUnit(AbstractActor unit)
		{
			if (this.units == null)
			{
				this.units = new List<AbstractActor>();
			}
			if (this.units.Contains(unit))
			{
				return;
			}
			this.Combat.combatantAdded = true;
			this.units.Add(unit);
			unit.AddToTeam(this);
			// Units on teams friendly to the local player start fully visible to that player.
			if (this.HostilityMatrix.IsLocalPlayerFriendly(base.GUID))
			{
				unit.OnPlayerVisibilityChanged(VisibilityLevel.LOSFull);
			}
			// From round 1 on, a unit added mid-combat builds its visibility cache against all
			// living combatants straight away. Before the first round this step is skipped.
			if (this.Combat.TurnDirector.CurrentRound > 0)
			{
				unit.UpdateVisibilityCache(this.Combat.GetAllLivingCombatants());
			}
		}

		/// <summary>
		/// Detaches the unit, removes it, then asks the turn director to check this team's GUID for
		/// a no-units state, which it may now be in.
		/// </summary>
		public void RemoveUnit(AbstractActor unit)
		{
			if (this.units == null)
			{
				return;
			}
			if (!this.units.Contains(unit))
			{
				return;
			}
			unit.RemoveFromTeam();
			this.units.Remove(unit);
			this.Combat.TurnDirector.CheckAndFixNoUnitsCondition(base.GUID);
		}

		/// <summary>
		/// Returns true only when the building was listed and the list removal succeeds. The
		/// building is detached from the team first.
		/// </summary>
		public bool RemoveBuilding(Building building)
		{
			if (this.miscCombatants == null)
			{
				return false;
			}
			if (!this.miscCombatants.Contains(building))
			{
				return false;
			}
			building.RemoveFromTeam();
			return this.miscCombatants.Remove(building);
		}

		/// <summary>
		/// A negative or out-of-range index gives null rather than throwing.
		/// </summary>
		public AbstractActor GetUnitByIndex(int index)
		{
			if (this.units == null)
			{
				return null;
			}
			if (index >= 0 && index < this.units.Count)
			{
				return this.units[index];
			}
			return null;
		}

		/// <summary>
		/// Returns the first unit whose description name matches. Names are not required to be
		/// unique, so later units with the same name are never returned.
		/// </summary>
		public AbstractActor GetUnitByName(string name)
		{
			if (this.units == null)
			{
				return null;
			}
			foreach (AbstractActor abstractActor in this.units)
			{
				if (abstractActor.Description.Name == name)
				{
					return abstractActor;
				}
			}
			return null;
		}

		public AbstractActor GetUnitByUID(string uid)
		{
			if (this.units == null)
			{
				return null;
			}
			foreach (AbstractActor abstractActor in this.units)
			{
				if (abstractActor.uid == uid)
				{
					return abstractActor;
				}
			}
			return null;
		}

		public Lance GetLanceByUID(string uid)
		{
			if (this.lances == null)
			{
				return null;
			}
			for (int i = 0; i < this.lances.Count; i++)
			{
				if (this.lances[i].lanceGuid == uid)
				{
					return this.lances[i];
				}
			}
			return null;
		}

		public bool ContainsUnit(AbstractActor unit)
		{
			return this.units != null && this.units.Contains(unit);
		}

		/// <summary>
		/// Returns -1 when the list is null or the unit is absent. It compares by reference.
		/// </summary>
		public int GetIndexForUnit(AbstractActor unit)
		{
			if (this.units == null)
			{
				return -1;
			}
			for (int i = 0; i < this.units.Count; i++)
			{
				if (this.units[i] == unit)
				{
					return i;
				}
			}
			return -1;
		}

		public int GetIndexForUnit(string GUID)
		{
			if (this.units == null)
			{
				return -1;
			}
			for (int i = 0; i < this.units.Count; i++)
			{
				if (this.units[i].uid == GUID)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Counts units whose IsAvailableThisPhase is true. A null list counts as zero.
		/// </summary>
		public override int GetNumUnusedUnitsForCurrentPhase()
		{
			if (this.units == null)
			{
				return 0;
			}
			int count = 0;
			for (int i = 0; i < this.units.Count; i++)
			{
				if (this.units[i].IsAvailableThisPhase)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// True when no unit is both available and not yet begun, which includes the case of a team
		/// with no units.
		/// </summary>
		public bool AllAvailableUnitsHaveBegunActivation
		{
			get
			{
				for (int i = 0; i < this.units.Count; i++)
				{
					if (this.units[i].IsAvailableThisPhase && !this.units[i].HasBegunActivation)
					{
						return false;
					}
				}
				return true;
			}
		}

		public int NumLivingUnits
		{
			get
			{
				if (this.units == null)
				{
					return 0;
				}
				int count = 0;
				for (int i = 0; i < this.units.Count; i++)
				{
					if (!this.units[i].IsDead)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Counts living units whose pilot is elite. GetPilot must return a pilot for every living
		/// unit.
		/// </summary>
		public int NumLivingElites
		{
			get
			{
				if (this.units == null)
				{
					return 0;
				}
				int count = 0;
				for (int i = 0; i < this.units.Count; i++)
				{
					if (!this.units[i].IsDead && this.units[i].GetPilot().IsElite)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Averages HealthAsRatio over all units, dead ones included. Example: ratios 1.0, 0.5 and
		/// 0 give 0.5.
		/// </summary>
		public float OverallTeamHealthPercentage
		{
			get
			{
				float total = 0f;
				for (int i = 0; i < this.units.Count; i++)
				{
					total += this.units[i].HealthAsRatio;
				}
				total /= this.units.Count;
				return total;
			}
		}

		/// <summary>
		/// Positive when this team is healthier. Example: 0.75 against 0.5 gives 0.25.
		/// </summary>
		public float CompareTeamHealthPercentages(Team otherTeam)
		{
			float ownTeamHealth = this.OverallTeamHealthPercentage;
			float otherTeamHealth = otherTeam.OverallTeamHealthPercentage;
			return ownTeamHealth - otherTeamHealth;
		}

		/// <summary>
		/// Sends both teams' health and their difference to the audio middleware on a 0–100 scale.
		/// Example: a previous difference of 10 and a new one of 25 with a rally threshold of 15
		/// plays the rally cue.
		/// </summary>
		public void RefreshTeamHealthPercentageAudioEvents(Team otherTeam, float previousHealthDifference)
		{
			float f = this.OverallTeamHealthPercentage * 100f;
			WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.friendly_lance_health, f, null);
			float f2 = otherTeam.OverallTeamHealthPercentage * 100f;
			WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.enemy_lance_health, f2, null);
			float f3 = this.CompareTeamHealthPercentages(otherTeam) * 100f;
			WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.lance_health_difference, f3, null);
			if (f3 - previousHealthDifference >= AudioEventManager.AudioConstants.rallyHealthPercentageThreshold)
			{
				AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "rally", null, null);
			}
		}

		/// <summary>
		/// Living units that are guarded in any way, divided by all units, dead ones included.
		/// Example: 2 guarded out of 4 gives 0.5.
		/// </summary>
		public float OverallTeamCoverPercentage
		{
			get
			{
				int guardedCount = 0;
				for (int i = 0; i < this.units.Count; i++)
				{
					if (!this.units[i].IsDead && this.units[i].GuardLevel > GuardedState.NotGuarded)
					{
						guardedCount++;
					}
				}
				return guardedCount / (float)this.units.Count;
			}
		}

		/// <summary>
		/// Only operational units that have not finished this round's activation count. Any such
		/// unit still moving, or not yet moved this round, makes this false.
		/// </summary>
		private bool AllUnitsDoneMoving
		{
			get
			{
				for (int i = 0; i < this.units.Count; i++)
				{
					if (this.units[i].IsOperational)
					{
						if (!this.units[i].HasActivatedThisRound)
						{
							if (this.units[i].MovingToPosition != null || !this.units[i].HasMovedThisRound)
							{
								return false;
							}
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// FindAll returns a new list, so callers such as GetNextAvailableUnit can edit the result
		/// without touching the team's units.
		/// </summary>
		public override List<AbstractActor> GetUnusedUnitsForCurrentPhase()
		{
			if (this.units == null)
			{
				return new List<AbstractActor>();
			}
			return this.units.FindAll((AbstractActor X) => X.IsAvailableThisPhase);
		}

		public List<AbstractActor> GetUnusedInterruptUnits()
		{
			if (this.units == null)
			{
				return new List<AbstractActor>();
			}
			return this.units.FindAll((AbstractActor X) => X.IsAvailableInterruptActor);
		}

		/// <summary>
		/// Cycles forward through available units that have not begun activation, wrapping at the
		/// end. Example: with [A, B, C] and previousActor C it returns A. A previousActor that is
		/// not in the list, or is no longer eligible, gives the first entry.
		/// </summary>
		public AbstractActor GetNextAvailableUnit(AbstractActor previousActor)
		{
			List<AbstractActor> unusedUnitsForCurrentPhase = this.GetUnusedUnitsForCurrentPhase();
			unusedUnitsForCurrentPhase.RemoveAll((AbstractActor x) => x.HasBegunActivation);
			if (unusedUnitsForCurrentPhase.Count < 1)
			{
				return null;
			}
			if (unusedUnitsForCurrentPhase.Contains(previousActor))
			{
				int nextIndex = unusedUnitsForCurrentPhase.IndexOf(previousActor);
				nextIndex++;
				if (nextIndex >= unusedUnitsForCurrentPhase.Count)
				{
					nextIndex = 0;
				}
				return unusedUnitsForCurrentPhase[nextIndex];
			}
			return unusedUnitsForCurrentPhase[0];
		}

		/// <summary>
		/// Cycles backward with wrap-around. Unlike GetNextAvailableUnit it keeps units that have
		/// already begun activation. Example: with [A, B, C] and previousActor A it returns C.
		/// </summary>
		public AbstractActor GetPreviousAvailableUnit(AbstractActor previousActor)
		{
			List<AbstractActor> unusedUnitsForCurrentPhase = this.GetUnusedUnitsForCurrentPhase();
			if (unusedUnitsForCurrentPhase.Count < 1)
			{
				return null;
			}
			if (unusedUnitsForCurrentPhase.Contains(previousActor))
			{
				int previousIndex = unusedUnitsForCurrentPhase.IndexOf(previousActor);
				previousIndex--;
				if (previousIndex < 0)
				{
					previousIndex = unusedUnitsForCurrentPhase.Count - 1;
				}
				return unusedUnitsForCurrentPhase[previousIndex];
			}
			return unusedUnitsForCurrentPhase[0];
		}

		/// <summary>
		/// True when any unit is available and previousActor is either not in the list or not its
		/// last entry. Example: with [A, B] it is true for A and false for B.
		/// </summary>
		public bool AreMoreUnitsAvailableAfter(AbstractActor previousActor)
		{
			List<AbstractActor> unusedUnitsForCurrentPhase = this.GetUnusedUnitsForCurrentPhase();
			return unusedUnitsForCurrentPhase.Count >= 1 && (!unusedUnitsForCurrentPhase.Contains(previousActor) || unusedUnitsForCurrentPhase.IndexOf(previousActor) + 1 < unusedUnitsForCurrentPhase.Count);
		}

		/// <summary>
		/// Deferring is refused in the last phase, when no unit is unused, or when any available
		/// unit cannot be deferred.
		/// </summary>
		public bool CanDeferAllAvailableActors
		{
			get
			{
				if (this.Combat.TurnDirector.CurrentPhase == this.Combat.TurnDirector.LastPhase)
				{
					return false;
				}
				if (this.GetNumUnusedUnitsForCurrentPhase() == 0)
				{
					return false;
				}
				for (int i = 0; i < this.units.Count; i++)
				{
					if (this.units[i].IsAvailableThisPhase && !this.units[i].CanDeferUnit)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// The unit count is stored before deferring so OnTurnActorActivationComplete keeps the
		/// activation open until each deferred unit has reported. The reserve callout runs as a
		/// coroutine on the first deferred unit's game representation.
		/// </summary>
		public void DeferAllAvailableActors()
		{
			List<AbstractActor> list = new List<AbstractActor>();
			for (int i = 0; i < this.units.Count; i++)
			{
				if (this.units[i].IsAvailableThisPhase && this.units[i].CanDeferUnit)
				{
					list.Add(this.units[i]);
				}
			}
			this.numUnitsEndingActivation = list.Count;
			for (int j = 0; j < list.Count; j++)
			{
				list[j].DeferUnit();
			}
			if (list[0].GameRep != null)
			{
				list[0].GameRep.StartCoroutine(this.DelayReserveVO(list));
			}
		}

		/// <summary>
		/// Waits one second, then plays a random reserve callout from among the deferring units.
		/// </summary>
		public IEnumerator DelayReserveVO(List<AbstractActor> deferringUnits)
		{
			yield return new WaitForSeconds(1f);
			AudioEventManager.PlayRandomPilotVO(VOEvents.Mech_Reserve, this, deferringUnits);
			yield break;
		}

		/// <summary>
		/// Requires at least one unused unit, and every available unit must be allowed to finish
		/// its activation.
		/// </summary>
		public bool CanBeDoneWithAllAvailableActors
		{
			get
			{
				if (this.GetNumUnusedUnitsForCurrentPhase() == 0)
				{
					return false;
				}
				for (int i = 0; i < this.units.Count; i++)
				{
					if (this.units[i].IsAvailableThisPhase && !this.units[i].CanBeDoneWithActivation)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Ends every available unit that may finish and is not already completing. Units mid-move
		/// or mid-attack get AutoBrace set instead, and they are left out of both the returned
		/// sequences and the pending-completion count.
		/// </summary>
		public List<IStackSequence> DoneWithAllAvailableActors()
		{
			List<IStackSequence> sequences = new List<IStackSequence>();
			List<AbstractActor> unitsToEnd = new List<AbstractActor>();
			for (int i = 0; i < this.units.Count; i++)
			{
				if (this.units[i].IsAvailableThisPhase && this.units[i].CanBeDoneWithActivation && !this.units[i].IsCompletingActivation)
				{
					if (this.units[i].MovingToPosition != null || this.units[i].IsAttacking)
					{
						this.units[i].AutoBrace = true;
					}
					else
					{
						unitsToEnd.Add(this.units[i]);
					}
				}
			}
			if (unitsToEnd.Count > 0)
			{
				// The int overload of UnityEngine.Random.Range excludes its upper bound. Example:
				// with three units to end, the callout comes from index 0 or 1, and with one unit
				// Range(0, 0) returns 0.
				int index = UnityEngine.Random.Range(0, unitsToEnd.Count - 1);
				unitsToEnd[index].PlayDoneVO();
			}
			// Set to the number of units ended now, so the activation waits for that many
			// completion reports.
			this.numUnitsEndingActivation = unitsToEnd.Count;
			for (int j = 0; j < unitsToEnd.Count; j++)
			{
				sequences.Add(unitsToEnd[j].DoneWithActor());
			}
			return sequences;
		}

		/// <summary>
		/// Units on teams friendly to the local player become fully visible to that player and all
		/// others become invisible. The friendliness test is the same for every unit.
		/// </summary>
		public void ResetUnitVisibilityLevels()
		{
			for (int i = 0; i < this.units.Count; i++)
			{
				if (this.HostilityMatrix.IsLocalPlayerFriendly(this))
				{
					this.units[i].OnPlayerVisibilityChanged(VisibilityLevel.LOSFull);
				}
				else
				{
					this.units[i].OnPlayerVisibilityChanged(VisibilityLevel.None);
				}
			}
		}

		/// <summary>
		/// Living units rebuild their own caches first, then the team's cache is rebuilt against
		/// the same combatant list.
		/// </summary>
		public void RebuildVisibilityCacheAllUnits(List<ICombatant> allLivingCombatants)
		{
			for (int i = 0; i < this.units.Count; i++)
			{
				if (!this.units[i].IsDead)
				{
					this.units[i].RebuildVisibilityCache(allLivingCombatants);
				}
			}
			this.RebuildVisibilityCache(allLivingCombatants);
		}

		public void RebuildVisibilityCache(List<ICombatant> allLivingCombatants)
		{
			this.VisibilityCache.RebuildCache(allLivingCombatants);
		}

		public List<AbstractActor> GetDetectedEnemyUnits()
		{
			return this.VisibilityCache.GetDetectedEnemyUnits();
		}

		public List<AbstractActor> GetVisibleEnemyUnits()
		{
			return this.VisibilityCache.GetVisibleEnemyUnits();
		}

		public virtual VisibilityLevel VisibilityToTarget(ICombatant targetUnit)
		{
			return this.VisibilityAndAttributionToTarget(targetUnit).VisibilityLevel;
		}

		/// <summary>
		/// Answers from the cached result, so it reflects the last rebuild rather than a fresh
		/// line-of-sight check.
		/// </summary>
		public virtual VisibilityLevelAndAttribution VisibilityAndAttributionToTarget(ICombatant targetUnit)
		{
			return this.VisibilityCache.CachedVisibilityToTarget(targetUnit);
		}

		public bool CanDetectPosition(Vector3 worldPos, AbstractActor target)
		{
			return this.VisibilityCache.CanDetectPosition(worldPos, target);
		}

		public bool CanSeeTargetAtPosition(Vector3 worldPos, Quaternion rotation, AbstractActor target)
		{
			return this.VisibilityCache.CanSeeTargetAtPosition(worldPos, rotation, target);
		}

		/// <summary>
		/// Hostility checks go to the combat's hostility matrix.
		/// </summary>
		public bool IsFriendly(Team targetTeam)
		{
			return this.HostilityMatrix.IsFriendly(this, targetTeam);
		}

		public bool IsNeutral(Team targetTeam)
		{
			return this.HostilityMatrix.IsNeutral(this, targetTeam);
		}

		public bool IsEnemy(Team targetTeam)
		{
			return this.HostilityMatrix.IsEnemy(this, targetTeam);
		}

		/// <summary>
		/// A positive cooldown is stored, overwriting any earlier value, and zero or a negative
		/// value clears the entry.
		/// </summary>
		public void SetGlobalVOCooldown(VOEvents voEvent, int cooldown)
		{
			if (cooldown > 0)
			{
				this.VOGlobalCooldowns[voEvent] = cooldown;
			}
			if (cooldown <= 0)
			{
				this.VOGlobalCooldowns.Remove(voEvent);
			}
		}

		/// <summary>
		/// The additional-blip event shares the first-blip event's cooldown. Events with no entry
		/// report 0.
		/// </summary>
		public int GetGlobalVOCooldown(VOEvents voEvent)
		{
			int result = 0;
			if (voEvent == VOEvents.EnemySpotted_Blip_Additional)
			{
				voEvent = VOEvents.EnemySpotted_Blip;
			}
			this.VOGlobalCooldowns.TryGetValue(voEvent, out result);
			return result;
		}

		/// <summary>
		/// Only gains are scaled by the inspiration multiplier; losses pass through unchanged.
		/// Example: multiplier 1.5 turns +5 into (int)7.5 = 7. The change is recorded with an empty
		/// source ID and stack item -1.
		/// </summary>
		public void ModifyMorale(int amt)
		{
			if (amt > 0)
			{
				amt = (int)(amt * this.MoraleMultiplier);
			}
			this.ModifyMorale("", -1, amt);
		}

		/// <summary>
		/// Grows with the number of inspired actions taken. Example: 2 actions at an acceleration
		/// of 0.25 give 1 + 2 * 0.25 = 1.5.
		/// </summary>
		private float MoraleMultiplier
		{
			get
			{
				MoraleConstantsDef activeMoraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
				return 1f + this.Combat.TurnDirector.NumInspiredActionsTaken * activeMoraleDef.InspirationAccelerationMultiplier;
			}
		}

		/// <summary>
		/// Scales both gains and losses and records the attack sequence as the source. Example: -3
		/// at multiplier 1.5 becomes (int)-4.5 = -4, since the cast truncates toward zero.
		/// </summary>
		public void ModifyMorale(AttackDirector.AttackSequence sequence, int amt)
		{
			amt = (int)(amt * this.MoraleMultiplier);
			this.ModifyMorale(sequence.id.ToString(), sequence.stackItemUID, amt);
		}

		/// <summary>
		/// Gates run in this order: suppressed morale, a zero amount, then an AI team when the
		/// morale def forbids AI inspiration. Each gate logs and returns without changing anything.
		/// </summary>
		public void ModifyMorale(string id, int stackItemUID, int amt)
		{
			if (this.IsMoraleSuppressed)
			{
				Team.moraleLogger.Log("Morale is suppressed for this mission; doing nothing");
				return;
			}
			if (amt == 0)
			{
				Team.moraleLogger.Log("Attempted to modify morale by 0; doing nothing");
				return;
			}
			MoraleConstantsDef activeMoraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
			if (!activeMoraleDef.CanAIBeInspired && this is AITeam)
			{
				Team.moraleLogger.Log("Attempted to modify AI team morale when it cannot be inspired; doing nothing");
				return;
			}
			Team.attackLogger.Log(string.Format("MORALE: team {0} has current {1} morale; adding {2} new morale", this.DisplayName, this.Morale, amt));
			int morale = this.Morale;
			// Adds the amount through the stat collection under the given source ID and stack
			// item. The morale validator clamps the sum.
			this.StatCollection.ModifyStat<int>(id, stackItemUID, "Morale", StatCollection.StatOperation.Int_Add, amt, -1, true);
			this.Combat.MessageCenter.PublishMessage(new MoraleChangedMessage(base.GUID));
			Team.attackLogger.Log(string.Format("MORALE: team {0} now has {1} morale", this.DisplayName, this.Morale));
			// Compares CanInspire before and after the change. Example: with CanUseInspireLevel
			// 50, going from 45 to 55 is a rising edge and going from 55 to 45 is a falling edge.
			bool canInspire = this.CanInspire;
			this.CanInspire = (this.Morale >= activeMoraleDef.CanUseInspireLevel);
			// Published on every change that leaves morale at or above the maximum, not just the
			// first one.
			if (this.Morale >= activeMoraleDef.MoraleMax)
			{
				this.Combat.MessageCenter.PublishMessage(new ReportMoraleMaxMessage());
			}
			// On a rising edge the local team hears the morale-up cue, and with AutoInspire every
			// unit is inspired at once.
			if (!canInspire && this.CanInspire)
			{
				if (this.LocalPlayerControlsTeam)
				{
					AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "mechwarrior_morale_up", null, null);
				}
				if (activeMoraleDef.AutoInspire)
				{
					this.InspireTeam();
					return;
				}
			}
			else if (canInspire && !this.CanInspire && activeMoraleDef.AutoInspire)
			{
				// With AutoInspire, a falling edge removes inspiration from every unit.
				this.UnInspireTeam();
			}
		}

		/// <summary>
		/// Each unit goes through InspireUnit, which checks CanInspire itself.
		/// </summary>
		public void InspireTeam()
		{
			for (int i = 0; i < this.units.Count; i++)
			{
				this.InspireUnit(this.units[i]);
			}
		}

		public void UnInspireTeam()
		{
			for (int i = 0; i < this.units.Count; i++)
			{
				this.UnInspireUnit(this.units[i]);
			}
		}

		/// <summary>
		/// Does nothing unless CanInspire holds. Only mechs can be inspired, and each inspired mech
		/// publishes its own MoraleChangedMessage. Other unit types are only logged.
		/// </summary>
		public void InspireUnit(AbstractActor target)
		{
			if (!this.CanInspire)
			{
				return;
			}
			if (target != null)
			{
				Mech mech = target as Mech;
				if (mech != null)
				{
					mech.InspireActor("", -1);
					this.Combat.MessageCenter.PublishMessage(new MoraleChangedMessage(base.GUID));
					return;
				}
				Team.moraleLogger.Log("Attempted to inspire a non-mech unit");
			}
		}

		/// <summary>
		/// Unlike InspireUnit this does not check CanInspire. Non-mech units are logged and left
		/// alone.
		/// </summary>
		public void UnInspireUnit(AbstractActor target)
		{
			if (target != null)
			{
				Mech mech = target as Mech;
				if (mech != null)
				{
					mech.RemoveInspiration();
					return;
				}
				Team.moraleLogger.Log("Attempted to uninspire a non-mech unit");
			}
		}

		/// <summary>
		/// Sum of the sim-game band bonus, the unit morale-mod bonus and the per-unit baseline.
		/// Example: 2 + 3 + 8 = 13.
		/// </summary>
		public int BaselineMoraleGain
		{
			get
			{
				MoraleConstantsDef activeMoraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
				return this.CollectSimGameBaseline(activeMoraleDef) + this.CollectBiggestMoraleMod(activeMoraleDef) + this.CollectUnitBaseline(activeMoraleDef);
			}
		}

		/// <summary>
		/// Applies only in interleaved turn mode, and for AI teams only when the morale def allows
		/// AI inspiration. A positive gain goes through the scaled ModifyMorale. For the local
		/// player team a one-second delay sequence is returned so the change can be seen.
		/// </summary>
		private List<IStackSequence> ApplyBaselineMoraleGain()
		{
			List<IStackSequence> list = new List<IStackSequence>();
			if (this.Combat.TurnDirector.IsInterleaved && (this.Combat.Constants.GetActiveMoraleDef(this.Combat).CanAIBeInspired || !(this is AITeam)))
			{
				int baselineMoraleGain = this.BaselineMoraleGain;
				if (baselineMoraleGain > 0)
				{
					Team.moraleLogger.Log(string.Format("MORALE: team {0} gains {1} baseline morale", this.DisplayName, baselineMoraleGain));
					this.ModifyMorale(baselineMoraleGain);
					if (this == this.Combat.LocalPlayerTeam)
					{
						list.Add(new DelaySequence(this.Combat, 1f));
					}
				}
				else
				{
					Team.moraleLogger.Log(string.Format("MORALE: team {0} gains 0 baseline morale", this.DisplayName));
				}
			}
			return list;
		}

		/// <summary>
		/// MoraleBaselineMultiplyByActive takes precedence over BaselineMultiplyByActiveElites.
		/// Example: 2 per round times 4 living units gives 8; with neither flag set it stays 2.
		/// </summary>
		public int CollectUnitBaseline(MoraleConstantsDef moraleConstants)
		{
			int baseline = moraleConstants.MoraleBaselineGainPerRound;
			if (moraleConstants.MoraleBaselineMultiplyByActive)
			{
				baseline *= this.NumLivingUnits;
			}
			else if (moraleConstants.BaselineMultiplyByActiveElites)
			{
				baseline *= this.NumLivingElites;
			}
			return baseline;
		}

		/// <summary>
		/// Scans thresholds from the last to the first and returns the value paired with the first
		/// threshold that CompanyMorale strictly exceeds. Example: thresholds [10, 20, 30], values
		/// [1, 2, 3] and company morale 25 give 2; morale 10 gives 0.
		/// </summary>
		public int CollectSimGameBaseline(MoraleConstantsDef moraleConstants)
		{
			if (moraleConstants.BaselineAddFromSimGame)
			{
				for (int i = moraleConstants.BaselineAddFromSimGameThresholds.Length - 1; i >= 0; i--)
				{
					if (this.CompanyMorale > moraleConstants.BaselineAddFromSimGameThresholds[i])
					{
						return moraleConstants.BaselineAddFromSimGameValues[i];
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// In biggest-only mode the result starts at 0, so negative unit mods cannot lower it;
		/// otherwise every unit's MoraleBonusGain is summed, negatives included. Example: mods 1, 4
		/// and 2 give 4 or 7.
		/// </summary>
		public int CollectBiggestMoraleMod(MoraleConstantsDef moraleConstants)
		{
			int moraleMod = 0;
			if (moraleConstants.BaselineAddMoraleMods)
			{
				for (int i = 0; i < this.units.Count; i++)
				{
					int value = this.units[i].StatCollection.GetValue<int>("MoraleBonusGain");
					if (moraleConstants.BaselineModsOnlyBiggest)
					{
						moraleMod = Mathf.Max(moraleMod, value);
					}
					else
					{
						moraleMod += value;
					}
				}
			}
			return moraleMod;
		}

		/// <summary>
		/// Only player-controlled teams react, and objectives required for the primary contract
		/// objective give no morale. Lookup failures and other message types are ignored.
		/// </summary>
		public void OnObjectiveSucceeded(MessageCenterMessage msg)
		{
			if (!this.PlayerControlsTeam)
			{
				return;
			}
			ObjectiveSucceeded objectiveSucceeded = msg as ObjectiveSucceeded;
			if (objectiveSucceeded != null)
			{
				ObjectiveGameLogic itemByGUID = this.Combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objectiveSucceeded.ObjectiveGuid);
				if (itemByGUID != null && !itemByGUID.IsRequiredForPrimaryContractObjective)
				{
					Team.attackLogger.Log(string.Format("MORALE: team {0} gaining morale from objective succeeded", this.DisplayName));
					MoraleConstantsDef activeMoraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
					this.ModifyMorale(activeMoraleDef.ChangeObjectiveCompleted);
				}
			}
		}

		/// <summary>
		/// Mirrors OnObjectiveSucceeded with the failure morale constant. The change goes through
		/// the single-argument ModifyMorale, which scales only positive amounts.
		/// </summary>
		private void OnObjectiveFailed(MessageCenterMessage msg)
		{
			if (!this.PlayerControlsTeam)
			{
				return;
			}
			ObjectiveFailed objectiveFailed = msg as ObjectiveFailed;
			if (objectiveFailed != null)
			{
				ObjectiveGameLogic itemByGUID = this.Combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objectiveFailed.ObjectiveGuid);
				if (itemByGUID != null && !itemByGUID.IsRequiredForPrimaryContractObjective)
				{
					Team.moraleLogger.Log(string.Format("MORALE: team {0} losing morale from objective failed", this.DisplayName));
					MoraleConstantsDef activeMoraleDef = this.Combat.Constants.GetActiveMoraleDef(this.Combat);
					this.ModifyMorale(activeMoraleDef.ChangeObjectiveFailed);
				}
			}
		}

		/// <summary>
		/// Command abilities advance their round state before units run their round-start logic.
		/// Baseline morale starts from round 2, so no baseline gain is applied in round 1.
		/// </summary>
		public override List<IStackSequence> OnRoundBegin(int round)
		{
			List<IStackSequence> list = base.OnRoundBegin(round);
			for (int i = 0; i < this.CommandAbilities.Count; i++)
			{
				this.CommandAbilities[i].OnNewRound();
			}
			for (int j = 0; j < this.units.Count; j++)
			{
				list.AddRange(this.units[j].OnNewRound(round));
			}
			if (round > 1)
			{
				list.AddRange(this.ApplyBaselineMoraleGain());
			}
			return list;
		}

		/// <summary>
		/// Each unit receives the team's current round with the phase number.
		/// </summary>
		public override List<IStackSequence> OnPhaseBegin(int phase)
		{
			List<IStackSequence> list = base.OnPhaseBegin(phase);
			for (int i = 0; i < this.units.Count; i++)
			{
				list.AddRange(this.units[i].OnPhaseBegin(this.CurrentRound, phase));
			}
			return list;
		}

		public override List<IStackSequence> OnPhaseEnd(int phase)
		{
			List<IStackSequence> list = base.OnPhaseEnd(phase);
			for (int i = 0; i < this.units.Count; i++)
			{
				list.AddRange(this.units[i].OnPhaseEnd(this.CurrentRound, phase));
			}
			return list;
		}

		/// <summary>
		/// Starts a new TeamActivationSequence for each activation and keeps it so
		/// CompleteActivation or SkipActivation can force it to finish.
		/// </summary>
		public override List<IStackSequence> TurnActorProcessActivation()
		{
			List<IStackSequence> list = base.TurnActorProcessActivation();
			this.ActivationSequence = new TeamActivationSequence(this);
			list.Add(this.ActivationSequence);
			this.IsActive = true;
			return list;
		}

		/// <summary>
		/// Pending completions from a group defer or group finish always hold the activation open.
		/// After that, an AI team finishes unless it is running its interrupt phase, interleaved
		/// mode always finishes, and otherwise every unit must be done moving.
		/// </summary>
		private bool ShouldCompleteActivationSequence
		{
			get
			{
				if (this.numUnitsEndingActivation > 0)
				{
					return false;
				}
				if (this is AITeam)
				{
					if ((this as AITeam).runningInterruptPhase)
					{
						return false;
					}
					Team.roundSequenceLogger.LogDebug("[ShouldCompleteActivationSequence] 'this is AITeam' true");
					return true;
				}
				if (this.Combat.TurnDirector.IsInterleaved)
				{
					Team.roundSequenceLogger.LogDebug("[ShouldCompleteActivationSequence] 'Combat.TurnDirector.IsInterleaved' true");
					return true;
				}
				if (this.AllUnitsDoneMoving)
				{
					Team.roundSequenceLogger.LogDebug("[ShouldCompleteActivationSequence] 'AllUnitsDoneMoving' true");
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Forces the current activation sequence to finish, then sets AutoBrace on any unit that
		/// began but did not finish its activation.
		/// </summary>
		public void SkipActivation()
		{
			if (this.ActivationSequence != null)
			{
				Team.roundSequenceLogger.LogDebug("[SkipActivation] ActivationSequence.ForceComplete = true");
				this.ActivationSequence.ForceComplete = true;
			}
			for (int i = 0; i < this.units.Count; i++)
			{
				if (this.units[i].HasBegunActivation && !this.units[i].HasActivatedThisRound)
				{
					this.units[i].AutoBrace = true;
				}
			}
			this.IsActive = false;
		}

		/// <summary>
		/// Example: after deferring three units the counter is 3. The first two reports bring it to
		/// 2 and then 1 and keep the activation open, and the third brings it to 0 so the remaining
		/// checks decide. The completion message is published on every report either way.
		/// </summary>
		public void OnTurnActorActivationComplete(string actorGUID, bool isDeferringAction = false)
		{
			if (this.numUnitsEndingActivation > 0)
			{
				this.numUnitsEndingActivation--;
			}
			if (this.ShouldCompleteActivationSequence)
			{
				this.IsActive = false;
				this.CompleteActivation(actorGUID, isDeferringAction);
			}
			this.Combat.MessageCenter.PublishMessage(new TurnActorActivateCompleteMessage(this.CurrentRound, this.CurrentPhase, base.GUID, actorGUID, isDeferringAction));
		}

		public bool DeferredThisActivation { get; private set; }

		/// <summary>
		/// Records whether the activation ended by deferral. A missing sequence is only logged as a
		/// warning. The in-cover audio value is always taken from the local player team, whichever
		/// team completed.
		/// </summary>
		protected void CompleteActivation(string actorGUID, bool isDeferringAction = false)
		{
			this.DeferredThisActivation = isDeferringAction;
			if (this.ActivationSequence == null)
			{
				string message = string.Format("No team activation sequence found! team[{0}], actorGuid[{1}], isDeferringAction[{2}]", this.Name, actorGUID, isDeferringAction);
				Team.roundSequenceLogger.LogWarning(message);
			}
			else
			{
				Team.roundSequenceLogger.LogDebug("[CompleteActivation] ActivationSequence.ForceComplete = true");
				this.ActivationSequence.ForceComplete = true;
				this.ActivationSequence = null;
			}
			float coverPercentage = Combat.LocalPlayerTeam.OverallTeamCoverPercentage;
			coverPercentage *= 100f;
			WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.in_cover, coverPercentage, null);
		}

		public override List<IStackSequence> OnRoundEnd(int round)
		{
			List<IStackSequence> list = base.OnRoundEnd(round);
			for (int i = 0; i < this.units.Count; i++)
			{
				list.AddRange(this.units[i].OnRoundEnd(round));
			}
			return list;
		}

		/// <summary>
		/// Acts only when test tools are enabled and the message targets this team's GUID. The
		/// float amount is truncated to int and goes through the scaled single-argument
		/// ModifyMorale.
		/// </summary>
		public void DebugModifyStatMessageHandler(MessageCenterMessage message)
		{
			if (!DebugBridge.TestToolsEnabled)
			{
				return;
			}
			DebugModifyStatMessage debugModifyStatMessage = (DebugModifyStatMessage)message;
			if (this.GUID != debugModifyStatMessage.GUID)
			{
				return;
			}
			if (debugModifyStatMessage.Stat == DebugModifyableStat.Team_Morale)
			{
				int amt = (int)debugModifyStatMessage.Amount;
				this.ModifyMorale(amt);
			}
		}

		/// <summary>
		/// Fills factionID from the legacy Faction enum's name when it is empty or holds the
		/// invalid default ID, so FactionValue always has a name to resolve.
		/// </summary>
		private void UpgradeToDataDrivenEnums()
		{
			if (string.IsNullOrEmpty(this.factionID) || this.factionID == FactionEnumeration.INVALID_DEFAULT_ID)
			{
				this.factionID = this.Faction.ToString();
			}
		}

		/// <summary>
		/// Must mirror Save field for field: base data, name, four colour floats, the controller
		/// enum, an int plus each unit's size, then an int plus each lance's size.
		/// </summary>
		public override int Size()
		{
			this.UpgradeToDataDrivenEnums();
			int size = base.Size();
			size += ZENVORIA.Util.Serialization.StorageSpaceString(this.Name);
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
			size += ZENVORIA.Util.Serialization.StorageSpaceEnum<TeamController>(this.TeamController);
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
			if (this.units != null)
			{
				for (int i = 0; i < this.units.Count; i++)
				{
					size += this.units[i].Size();
				}
			}
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
			for (int j = 0; j < this.lances.Count; j++)
			{
				size += this.lances[j].Size();
			}
			return size;
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		/// <summary>
		/// Converts the faction first so the base save sees a filled factionID. Colour is written
		/// as r, g, b, a, and a null lance list is written as a count of 0.
		/// </summary>
		public override void Save(SerializationStream stream)
		{
			this.UpgradeToDataDrivenEnums();
			base.Save(stream);
			stream.PutString(this.Name);
			stream.PutFloat(this.TeamColor.r);
			stream.PutFloat(this.TeamColor.g);
			stream.PutFloat(this.TeamColor.b);
			stream.PutFloat(this.TeamColor.a);
			stream.PutEnum<TeamController>(this.TeamController);
			stream.PutArray<AbstractActor>(this.units.ToArray(), true);
			stream.PutInt((this.lances == null) ? 0 : this.lances.Count);
			if (this.lances != null)
			{
				for (int i = 0; i < this.lances.Count; i++)
				{
					this.lances[i].Save(stream);
				}
			}
		}

		public override void Load(SerializationStream stream)
		{
			// Reads in the same order Save writes: base data, name, colour, controller, an int,
			// the unit array, then the lance count and that many lances.
			base.Load(stream);
			this.Name = stream.GetString();
			// C# evaluates arguments left to right, so the four reads come back as r, g, b and a
			// in the order they were written.
			this.TeamColor = new Color(stream.GetFloat(), stream.GetFloat(), stream.GetFloat(), stream.GetFloat());
			this.TeamController = stream.GetEnum<TeamController>();
			int capacity = stream.GetInt();
			AbstractActor[] dynamicArray = stream.GetDynamicArray<AbstractActor>();
			this.units = new List<AbstractActor>(dynamicArray);
			capacity = stream.GetInt();
			this.lances = new List<Lance>();
			for (int i = 0; i < capacity; i++)
			{
				Lance lance = new Lance(this);
				lance.Load(stream);
				this.lances.Add(lance);
			}
			this.UpgradeToDataDrivenEnums();
		}

		/// <summary>
		/// Passes load completion on to every unit once the team's own data is in place.
		/// </summary>
		public override void LoadComplete()
		{
			base.LoadComplete();
			for (int i = 0; i < this.units.Count; i++)
			{
				this.units[i].LoadComplete();
			}
		}

		/// <summary>
		/// Every order is first handed to the team's behavior variables. Tree changes then rebuild
		/// every unit's tree, and exclusion orders add the region GUID to the team's list and set
		/// the exclusion weight.
		/// </summary>
		public void IssueAIOrder(AIOrder order)
		{
			this.BehaviorVariables.IssueAIOrder(order);
			if (order.OrderType == AIOrder.OrderTypeEnum.SetBehaviorTree)
			{
				SetBehaviorTreeAIOrder setBehaviorTreeAIOrder = order as SetBehaviorTreeAIOrder;
				this.SetBehaviorTree(setBehaviorTreeAIOrder.BehaviorTreeID);
			}
			if (order.OrderType == AIOrder.OrderTypeEnum.AddRegionToExclusionList)
			{
				AddRegionToExclusionListAIOrder addRegionToExclusionListAIOrder = order as AddRegionToExclusionListAIOrder;
				if (this.ExcludedRegionGUIDs == null)
				{
					this.ExcludedRegionGUIDs = new List<string>();
				}
				this.ExcludedRegionGUIDs.Add(addRegionToExclusionListAIOrder.RegionGUID);
				this.BehaviorVariables.SetVariable(BehaviorVariableName.Float_ExcludedRegionWeight, new BehaviorVariableValue(addRegionToExclusionListAIOrder.InfluenceWeight));
			}
		}

		/// <summary>
		/// Clears behavior variables and exclusion lists at team, unit and lance level, replacing
		/// each list with a new empty one.
		/// </summary>
		public void ResetBehaviorVariables()
		{
			this.BehaviorVariables.Reset();
			for (int i = 0; i < this.units.Count; i++)
			{
				AbstractActor abstractActor = this.units[i];
				abstractActor.BehaviorTree.unitBehaviorVariables.Reset();
				abstractActor.BehaviorTree.ExcludedRegionGUIDs = new List<string>();
			}
			for (int j = 0; j < this.lances.Count; j++)
			{
				Lance lance = this.lances[j];
				lance.BehaviorVariables.Reset();
				lance.ExcludedRegionGUIDs = new List<string>();
			}
			this.ExcludedRegionGUIDs = new List<string>();
		}

		/// <summary>
		/// Builds a new tree for each unit from the factory; the units' existing trees are
		/// replaced.
		/// </summary>
		public void SetBehaviorTree(BehaviorTreeIDEnum behaviorTreeID)
		{
			for (int i = 0; i < this.units.Count; i++)
			{
				AbstractActor abstractActor = this.units[i];
				abstractActor.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(abstractActor.Combat.BattleTechGame, abstractActor, behaviorTreeID);
			}
		}

		public void AddTargetPriorityRecord(ITargetPriorityRecord targetPriorityRecord)
		{
			this.BehaviorVariables.TargetPriorityRecords.Add(targetPriorityRecord);
		}

		public TaggedObjectType Type
		{
			get
			{
				return TaggedObjectType.Team;
			}
		}

		public string DisplayName
		{
			get
			{
				return this.Name;
			}
		}

		public TagSet EncounterTags
		{
			get
			{
				return this.encounterTags;
			}
			set
			{
				this.encounterTags = value;
			}
		}

		/// <summary>
		/// Does no setup beyond the field initializers. Combat and the other references are only
		/// filled later by Hydrate, and the morale validator and subscriptions by InitFromSave.
		/// </summary>
		public Team()
		{
		}

		/// <summary>
		/// Combat is set first because the heraldry lookup and lance hydration read it. Reference
		/// list keys must match Dehydrate exactly, including "MiscCombatatants" as spelled. A
		/// missing ECM list becomes an empty list.
		/// </summary>
		public virtual void Hydrate(CombatGameState loadedState, SerializableReferenceContainer references)
		{
			this.Combat = loadedState;
			this.UpgradeToDataDrivenEnums();
			this.HydrateHeraldryDef();
			this.units = references.GetItemList<AbstractActor>(this, "TeamUnits");
			this.SupportUnits = references.GetItemList<AbstractActor>(this, "TeamSupportUnits");
			this.miscCombatants = references.GetItemList<ICombatant>(this, "MiscCombatatants");
			if (references.HasItemList(this, "AttackedByEcmUnits"))
			{
				this.attackedByEcmProtectedUnits = references.GetItemList<AbstractActor>(this, "AttackedByEcmUnits");
			}
			else
			{
				this.attackedByEcmProtectedUnits = new List<AbstractActor>();
			}
			if (this.BehaviorVariables != null)
			{
				this.BehaviorVariables.Hydrate(references);
			}
			foreach (Lance lance in this.lances)
			{
				lance.Hydrate(this.Combat, this, references);
			}
		}

		/// <summary>
		/// A random heraldry's ID is stored so HydrateHeraldryDef can restore the same one. Any
		/// other heraldry stores an empty ID and is resolved again later through the lazy
		/// HeraldryDef property.
		/// </summary>
		public virtual void Dehydrate(SerializableReferenceContainer references)
		{
			this.UpgradeToDataDrivenEnums();
			if (HeraldryDef.IsRandomHeraldryDef(this.Combat.DataManager, this.myHeraldryDef))
			{
				this.mySpecialHeraldryDefID = this.myHeraldryDef.Description.Id;
			}
			else
			{
				this.mySpecialHeraldryDefID = string.Empty;
			}
			references.AddItemList<AbstractActor>(this, "TeamSupportUnits", this.SupportUnits);
			references.AddItemList<AbstractActor>(this, "TeamUnits", this.units);
			references.AddItemList<ICombatant>(this, "MiscCombatatants", this.miscCombatants);
			references.AddItemList<AbstractActor>(this, "AttackedByEcmUnits", this.attackedByEcmProtectedUnits);
			if (this.BehaviorVariables != null)
			{
				this.BehaviorVariables.Dehydrate(references);
			}
			foreach (Lance lance in this.lances)
			{
				lance.Dehydrate(references);
			}
		}

		/// <summary>
		/// With no stored ID it leaves the cache empty. An ID the data manager cannot find is
		/// logged, and the cache stays empty.
		/// </summary>
		private void HydrateHeraldryDef()
		{
			if (string.IsNullOrEmpty(this.mySpecialHeraldryDefID))
			{
				return;
			}
			IDataItemStore<string, HeraldryDef> heraldries = this.Combat.DataManager.Heraldries;
			HeraldryDef myHeraldryDef;
			if (heraldries.TryGet(this.mySpecialHeraldryDefID, out myHeraldryDef))
			{
				this.myHeraldryDef = myHeraldryDef;
				return;
			}
			Team.logger.LogError("unable to find special heraldry def ID from datamanager");
		}

		/// <summary>
		/// Stat names used with statCollection by the morale members above.
		/// </summary>
		public const string TEAMSTAT_MORALE = "Morale";

		public const string TEAMSTAT_MORALE_SUPPRESSION = "MoraleSuppression";

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Team");

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog abilityLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AbilitiesAndEffects", LogLevel.Warning);

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking", LogLevel.Warning);

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog moraleLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Morale", LogLevel.Warning);

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog roundSequenceLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.RoundSequence", LogLevel.Debug);

		[SerializableMember(SerializationTarget.SaveGame)]
		internal BehaviorVariableScope BehaviorVariables;

		[SerializableMember(SerializationTarget.SaveGame)]
		internal List<string> ExcludedRegionGUIDs;

		/// <summary>
		/// Counts constructions for the life of the process and is never reset here, so team
		/// indices keep rising across combats.
		/// </summary>
		private static int teamsCreated = 0;

		/// <summary>
		/// Public and changed directly by the serialization code; AddUnit and RemoveUnit are the
		/// paths that also attach and detach the team.
		/// </summary>
		public List<AbstractActor> units = new List<AbstractActor>();

		[JsonSerialized]
		[SerializableMember(SerializationTarget.SaveGame)]
		protected StatCollection statCollection = new StatCollection();

		[SerializableMember(SerializationTarget.SaveGame)]
		protected Faction Faction;

		[SerializableMember(SerializationTarget.SaveGame)]
		protected string factionID;

		/// <summary>
		/// Cache for the FactionValue property. It is not saved and is rebuilt from factionID.
		/// </summary>
		private FactionValue factionValue;

		[SerializableMember(SerializationTarget.SaveGame)]
		private int numUnitsEndingActivation;

		public List<AbstractActor> attackedByEcmProtectedUnits = new List<AbstractActor>();

		[SerializableMember(SerializationTarget.SaveGame)]
		private float streakBreakingValue;

		private const bool UseStreakBreaking = true;

		/// <summary>
		/// Same numbers as the literals used in ProcessRandomRoll.
		/// </summary>
		private const float StreakBreakingFloor = 0.5f;

		private const float StreakBreakingDivisor = 5f;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool FirstMoveMade;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool enemyTeamMayHaveECM;

		[SerializableMember(SerializationTarget.SaveGame)]
		public List<Lance> lances;

		/// <summary>
		/// Non-unit combatants such as buildings, kept apart from units and added through
		/// AddCombatant.
		/// </summary>
		public List<ICombatant> miscCombatants = new List<ICombatant>();

		/// <summary>
		/// Remaining cooldown per voice event. Absent entries read as 0.
		/// </summary>
		public Dictionary<VOEvents, int> VOGlobalCooldowns = new Dictionary<VOEvents, int>();

		/// <summary>
		/// This team's child cache under the parent shared with friendly teams, set by
		/// InitVisibilityCaches.
		/// </summary>
		public SharedVisibilityCache VisibilityCache;

		/// <summary>
		/// When true, ProcessRandomRoll logs the streak value after each roll.
		/// </summary>
		private static bool PrintDebugInfo = false;

		/// <summary>
		/// Cache for the HeraldryDef property. It is not saved directly; random heraldry survives
		/// through mySpecialHeraldryDefID.
		/// </summary>
		private HeraldryDef myHeraldryDef;

		[SerializableMember(SerializationTarget.SaveGame)]
		private string mySpecialHeraldryDefID = string.Empty;

		private TagSet encounterTags = new TagSet();
	}
}
