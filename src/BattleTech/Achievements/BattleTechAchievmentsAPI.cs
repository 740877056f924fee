/*
 * Keeps a catalogue of achievements in one dictionary and connects it to the message center and a
 * storage back end. The constructor gives that dictionary to the back end, builds two groups of
 * processors that share it, and then subscribes this class's own handlers. The app group starts
 * listening at once. The combat group listens only between a combat-game-created message and the
 * matching combat-game-destroyed message. Every UpdateAchievements message is passed on to the
 * back end, and on app shutdown the four handlers and the app group are unsubscribed again.
 */
using System;
using System.Collections.Generic;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using ZENVORIA.Util;

namespace BattleTech.Achievements
{
	/// <summary>
	/// The class is exposed to ZENVORIA scripting under the name given here. Only members that also
	/// carry ScriptBinding, such as ClearAchievements, are marked for it.
	/// </summary>
	[ScriptBinding(Name = "Achievements")]
	public class BattleTechAchievmentsAPI
	{
		/// <summary>
		/// The order here matters. The achievements field initializer runs before this body, so the
		/// back end and every processor receive the filled dictionary. InitProcessors must run
		/// before InitSubscribers, because InitSubscribers loops over appProcessors, which is null
		/// until InitProcessors assigns it. gameInstance must not be null, since its MessageCenter
		/// is read on the first line.
		/// </summary>
		public BattleTechAchievmentsAPI(GameInstance gameInstance)
		{
			// Cached once, because every subscribe and unsubscribe call below and every processor
			// built in InitProcessors goes through this same instance.
			this.messageCenter = gameInstance.MessageCenter;
			// The back end is the only place achievement updates are sent; OnUpdateAchievements
			// forwards to it and does nothing else.
			this.backEnd = new ISteamAchievments();
			if (this.backEnd != null)
			{
				// Passes a reference to the same dictionary instance the processors receive later,
				// not a new dictionary.
				this.backEnd.InitializeBackend(this.achievements);
			}
			this.InitProcessors();
			this.InitSubscribers();
		}

		/// <summary>
		/// Each processor is built over the same messageCenter and achievements instances. Any
		/// change one of them makes to an Achievement object in the dictionary is therefore seen by
		/// the others and by HasAchievement and SafeGetAchievement.
		/// </summary>
		private void InitProcessors()
		{
			// These three are only created here. OnCombatGameCreated and OnCombatGameDestroyed
			// switch their subscriptions on and off, so a processor added to this array follows
			// the combat lifecycle with no further wiring.
			this.combatProcessors = new AchievementProcessor[]
			{
				new CombatProcessor(this.messageCenter, this.achievements),
				new PilotEjectedProcessor(this.messageCenter, this.achievements),
				new EllavioVirusProcessor(this.messageCenter, this.achievements)
			};
			// These six are subscribed once in InitSubscribers and unsubscribed in OnShutdown, so
			// they listen for the whole run. A processor added to this array gets both calls
			// automatically.
			this.appProcessors = new AchievementProcessor[]
			{
				new SimGameMilestoneProcessor(this.messageCenter, this.achievements),
				new SkirmishProcessor(this.messageCenter, this.achievements),
				new RasputinProcessor(this.messageCenter, this.achievements),
				new SimGameProcessor(this.messageCenter, this.achievements),
				new MechLabProcessor(this.messageCenter, this.achievements),
				new CreditsAchievementProcessor(this.messageCenter, this.achievements)
			};
		}

		/// <summary>
		/// Registers four handlers and then switches on the app processors. Combat processors stay
		/// unsubscribed here and wait for OnCombatGameCreated.
		/// </summary>
		private void InitSubscribers()
		{
			// Each AddSubscriber here has a matching RemoveSubscriber in OnShutdown with the same
			// message type and method. A new handler added here needs a matching removal there.
			this.messageCenter.AddSubscriber(MessageCenterMessageType.OnAppShutdown, new ReceiveMessageCenterMessage(this.OnShutdown));
			this.messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameCreated, new ReceiveMessageCenterMessage(this.OnCombatGameCreated));
			this.messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, new ReceiveMessageCenterMessage(this.OnCombatGameDestroyed));
			this.messageCenter.AddSubscriber(MessageCenterMessageType.UpdateAchievements, new ReceiveMessageCenterMessage(this.OnUpdateAchievements));
			// Runs after the handler registrations, over the array built by InitProcessors.
			// Passing true turns a processor's subscriptions on.
			for (int i = 0; i < this.appProcessors.Length; i++)
			{
				this.appProcessors[i].SubscribeToMessages(true);
			}
		}

		/// <summary>
		/// Runs for each combat-game-created message and passes true to every combat processor. The
		/// message contents are not read, so any created message triggers the same switch.
		/// </summary>
		private void OnCombatGameCreated(MessageCenterMessage message)
		{
			for (int i = 0; i < this.combatProcessors.Length; i++)
			{
				this.combatProcessors[i].SubscribeToMessages(true);
			}
		}

		/// <summary>
		/// Mirrors OnCombatGameCreated with false, so combat processors stop receiving messages
		/// once a combat-game-destroyed message arrives. The message itself is not read.
		/// </summary>
		private void OnCombatGameDestroyed(MessageCenterMessage message)
		{
			for (int i = 0; i < this.combatProcessors.Length; i++)
			{
				this.combatProcessors[i].SubscribeToMessages(false);
			}
		}

		/// <summary>
		/// Undoes what InitSubscribers did. It builds new delegates over the same methods; in .NET,
		/// two delegates over the same target and method compare equal. It handles only the app
		/// processors, because combat processors are switched by the combat game messages instead.
		/// </summary>
		private void OnShutdown(MessageCenterMessage message)
		{
			this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAppShutdown, new ReceiveMessageCenterMessage(this.OnShutdown));
			this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameCreated, new ReceiveMessageCenterMessage(this.OnCombatGameCreated));
			this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, new ReceiveMessageCenterMessage(this.OnCombatGameDestroyed));
			this.messageCenter.RemoveSubscriber(MessageCenterMessageType.UpdateAchievements, new ReceiveMessageCenterMessage(this.OnUpdateAchievements));
			// The app processors are switched off after the four handlers are removed, with false
			// as the reverse of the call in InitSubscribers.
			for (int i = 0; i < this.appProcessors.Length; i++)
			{
				this.appProcessors[i].SubscribeToMessages(false);
			}
		}

		/// <summary>
		/// Casts the incoming message to UpdateAchievementMessage and hands its updatedAchievement
		/// to the back end. The dictionary is not touched here; what happens to the achievement
		/// next depends on the back end's UpdateAchievement.
		/// </summary>
		private void OnUpdateAchievements(MessageCenterMessage message)
		{
			UpdateAchievementMessage updateAchievementMessage = message as UpdateAchievementMessage;
			// Every use of backEnd in this class sits behind a null check like this one.
			if (this.backEnd != null)
			{
				this.backEnd.UpdateAchievement(updateAchievementMessage.updatedAchievement);
			}
		}

		/// <summary>
		/// Returns false both for an ID missing from the dictionary and for a known achievement not
		/// yet achieved, so callers cannot tell the two apart. SafeGetAchievement returns null in
		/// the first case. For example, SIM_CONTRACTS_10 with Achieved false gives false, and an ID
		/// not listed in the catalogue also gives false.
		/// </summary>
		public bool HasAchievement(AchievementID achievementID)
		{
			// This default is returned unchanged when the lookup below finds nothing.
			bool result = false;
			// Reuses the guarded lookup, so this method never throws for an unknown ID.
			Achievement achievement = this.SafeGetAchievement(achievementID);
			if (achievement != null)
			{
				result = achievement.Achieved;
			}
			return result;
		}

		/// <summary>
		/// Returns the Achievement object stored in the dictionary. Achievement is a reference
		/// type, because the method can return null, so callers hold the same object the processors
		/// use. The result is null when the dictionary is null or lacks the key.
		/// </summary>
		public Achievement SafeGetAchievement(AchievementID achievementID)
		{
			// ContainsKey is checked before the indexer, because the Dictionary indexer throws
			// KeyNotFoundException for a missing key.
			if (this.achievements != null && this.achievements.ContainsKey(achievementID))
			{
				return this.achievements[achievementID];
			}
			return null;
		}

		/// <summary>
		/// ScriptBinding marks this for the scripting layer. Because it is static, it needs no
		/// instance and works on Steam directly, going around backEnd and the achievements
		/// dictionary. Achieved flags held in memory by an instance of this class are not changed
		/// by this call.
		/// </summary>
		[ScriptBinding]
		public static void ClearAchievements()
		{
			// In Steamworks, passing true resets the user's achievements as well as the stats.
			Steamworks.SteamUserStats.ResetAllStats(true);
			// Asks Steam for a fresh copy of the current user's stats after the reset. Steamworks
			// delivers the result later through a callback, not as data returned here.
			Steamworks.SteamUserStats.RequestCurrentStats();
			// Logs the reset at warning level through the shared Achievements logger.
			BattleTechAchievmentsAPI.achLogger.LogWarning("Steam Stats and Achievements Reset");
		}

		/// <summary>
		/// A static readonly field, created once per type with the name "Achievements" at
		/// LogLevel.Log. It is public, so any class can log under the same name.
		/// </summary>
		public static readonly ILog achLogger = Logger.GetLogger("Achievements", LogLevel.Log);

		/// <summary>
		/// Set once in the constructor from the game instance and used for every subscription this
		/// class and its processors make.
		/// </summary>
		private MessageCenter messageCenter;

		/// <summary>
		/// Typed as the interface, so only the constructor names the concrete class behind it.
		/// </summary>
		private IAchievmentBackEnd backEnd;

		/// <summary>
		/// Null until InitProcessors assigns it. OnCombatGameCreated and OnCombatGameDestroyed both
		/// loop over it.
		/// </summary>
		private AchievementProcessor[] combatProcessors;

		/// <summary>
		/// Null until InitProcessors assigns it. InitSubscribers and OnShutdown both loop over it.
		/// </summary>
		private AchievementProcessor[] appProcessors;

		/// <summary>
		/// Lists every known achievement, keyed by its ID. It uses two constructor forms: (ID,
		/// name, description, number) and (ID, StatID, name, description, number). Every entry
		/// without a StatID passes 1. Where the ID ends in a number, the last argument matches it;
		/// for example, COMBAT_MECH_KILL_COUNT_250 passes mech_kill_count and 250. One stat can
		/// feed several entries: mech_kill_count feeds 50, 250 and 500, and eject_count feeds
		/// COMBAT_PILOT_EJECT at 5 and SECRET_PILOT_EJECT_20 at 20. A collection initializer calls
		/// Add, so a repeated key throws ArgumentException when the class is constructed.
		/// </summary>
		private Dictionary<AchievementID, Achievement> achievements = new Dictionary<AchievementID, Achievement>
		{
			{
				AchievementID.COMBAT_MECH_KILL_ALPHASTRIKE,
				new Achievement(AchievementID.COMBAT_MECH_KILL_ALPHASTRIKE, "Alpha Striker", string.Empty, 1)
			},
			{
				AchievementID.COMBAT_MECH_DOUBLE_KILL,
				new Achievement(AchievementID.COMBAT_MECH_DOUBLE_KILL, "Double Kill", string.Empty, 1)
			},
			{
				AchievementID.COMBAT_CALLED_HEADSHOT,
				new Achievement(AchievementID.COMBAT_CALLED_HEADSHOT, "One Shot", string.Empty, 1)
			},
			{
				AchievementID.COMBAT_CALLED_LEGSHOT,
				new Achievement(AchievementID.COMBAT_CALLED_LEGSHOT, "Kneecapper", string.Empty, 1)
			},
			{
				AchievementID.COMBAT_CALLED_MISSED,
				new Achievement(AchievementID.COMBAT_CALLED_MISSED, "Had Your Chance", string.Empty, 1)
			},
			{
				AchievementID.COMBAT_MECH_KILL_COUNT_50,
				new Achievement(AchievementID.COMBAT_MECH_KILL_COUNT_50, StatID.mech_kill_count, "Just Getting Started", string.Empty, 50)
			},
			{
				AchievementID.COMBAT_MECH_KILL_COUNT_250,
				new Achievement(AchievementID.COMBAT_MECH_KILL_COUNT_250, StatID.mech_kill_count, "Dropping Like Big Metal Flies", "Destroyed 100 'Mechs", 250)
			},
			{
				AchievementID.COMBAT_MECH_KILL_COUNT_500,
				new Achievement(AchievementID.COMBAT_MECH_KILL_COUNT_500, StatID.mech_kill_count, "That's a Lotta Salvage", "Destroyed 500 'Mechs", 500)
			},
			{
				AchievementID.COMBAT_MECH_KILL_ASSAULT_50,
				new Achievement(AchievementID.COMBAT_MECH_KILL_ASSAULT_50, StatID.mech_assault_kill_count, "The Bigger They Are...", "Destroyed 50 Assault 'Mechs", 50)
			},
			{
				AchievementID.COMBAT_MECH_KILL_HEAVY_50,
				new Achievement(AchievementID.COMBAT_MECH_KILL_HEAVY_50, StatID.mech_heavy_kill_count, "Heavy Metal", string.Empty, 50)
			},
			{
				AchievementID.COMBAT_MECH_KILL_MEDIUM_50,
				new Achievement(AchievementID.COMBAT_MECH_KILL_MEDIUM_50, StatID.mech_medium_kill_count, "Mass of Mediums", string.Empty, 50)
			},
			{
				AchievementID.COMBAT_MECH_KILL_LIGHT_50,
				new Achievement(AchievementID.COMBAT_MECH_KILL_LIGHT_50, StatID.mech_light_kill_count, "Killer of Light", string.Empty, 50)
			},
			{
				AchievementID.COMBAT_MECH_KILL_DFA_5,
				new Achievement(AchievementID.COMBAT_MECH_KILL_DFA_5, StatID.mech_dfa_kill_count, "Look Out Below", string.Empty, 5)
			},
			{
				AchievementID.COMBAT_MECH_KILL_DFA_20,
				new Achievement(AchievementID.COMBAT_MECH_KILL_DFA_20, StatID.mech_dfa_kill_count, "On Wings of Flame", "Destroy 20", 20)
			},
			{
				AchievementID.COMBAT_MECH_KILL_MELEE_5,
				new Achievement(AchievementID.COMBAT_MECH_KILL_MELEE_5, StatID.mech_melee_kill_count, "Sock 'Em", string.Empty, 5)
			},
			{
				AchievementID.COMBAT_MECH_KILL_MELEE_50,
				new Achievement(AchievementID.COMBAT_MECH_KILL_MELEE_50, StatID.mech_melee_kill_count, "Rock 'Em", string.Empty, 50)
			},
			{
				AchievementID.COMBAT_MECH_MELEE_PRONE,
				new Achievement(AchievementID.COMBAT_MECH_MELEE_PRONE, "Kick 'Em When They're Down", "Made a melee attack on an enemy ' Mech that is knocked prone", 1)
			},
			{
				AchievementID.COMBAT_PILOT_EJECT,
				new Achievement(AchievementID.COMBAT_PILOT_EJECT, StatID.eject_count, "Saved the Meat!", string.Empty, 5)
			},
			{
				AchievementID.COMBAT_PILOT_KILL,
				new Achievement(AchievementID.COMBAT_PILOT_KILL, "Surgical Extraction", string.Empty, 1)
			},
			{
				AchievementID.COMBAT_VEHICLE_KILL_MELEE_5,
				new Achievement(AchievementID.COMBAT_VEHICLE_KILL_MELEE_5, StatID.vehicle_melee_kill_count, "Stomp the Yard", "Destroyed an enemy vehicle with a melee attack", 5)
			},
			{
				AchievementID.COMBAT_VEHICLE_KILL_MELEE_50,
				new Achievement(AchievementID.COMBAT_VEHICLE_KILL_MELEE_50, StatID.vehicle_melee_kill_count, "Bug Stomper", "Destroyed 50 enemy vehicles with melee attacks", 50)
			},
			{
				AchievementID.STORY_CHARACTER_CREATION,
				new Achievement(AchievementID.STORY_CHARACTER_CREATION, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_BETRAYAL,
				new Achievement(AchievementID.STORY_BETRAYAL, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_ARGO_RISING,
				new Achievement(AchievementID.STORY_ARGO_RISING, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_WELDRY_COMPLETE,
				new Achievement(AchievementID.STORY_WELDRY_COMPLETE, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_PANZYR_COMPLETE,
				new Achievement(AchievementID.STORY_PANZYR_COMPLETE, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_SMITHON_COMPLETE,
				new Achievement(AchievementID.STORY_SMITHON_COMPLETE, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_CAPTURE_VICTORIA,
				new Achievement(AchievementID.STORY_CAPTURE_VICTORIA, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_ARTRU_COMPLETE,
				new Achievement(AchievementID.STORY_ARTRU_COMPLETE, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_ITROM_COMPLETE,
				new Achievement(AchievementID.STORY_ITROM_COMPLETE, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_NECESSITY,
				new Achievement(AchievementID.STORY_NECESSITY, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_TYRLON_COMPLETE,
				new Achievement(AchievementID.STORY_TYRLON_COMPLETE, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_COROMODIR,
				new Achievement(AchievementID.STORY_COROMODIR, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.STORY_EPILOGUE,
				new Achievement(AchievementID.STORY_EPILOGUE, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_CLASH_WIN,
				new Achievement(AchievementID.SKIRMISH_CLASH_WIN, "Clash Winner", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_BATTLE_WIN,
				new Achievement(AchievementID.SKIRMISH_BATTLE_WIN, "Battle Winner", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_WAR_WIN,
				new Achievement(AchievementID.SKIRMISH_WAR_WIN, "War Winner", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_UNLIMITED_WIN,
				new Achievement(AchievementID.SKIRMISH_UNLIMITED_WIN, "Unlimited Winner", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_UNBALANCED,
				new Achievement(AchievementID.SKIRMISH_UNBALANCED, "Who's Unbalanced?", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_5M_LESS,
				new Achievement(AchievementID.SKIRMISH_5M_LESS, "Making the Most of What You've Got", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_10M_LESS,
				new Achievement(AchievementID.SKIRMISH_10M_LESS, "Undaunted", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_15M_LESS,
				new Achievement(AchievementID.SKIRMISH_15M_LESS, "Fortune Favors the Bold", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_LOCUSTS,
				new Achievement(AchievementID.SKIRMISH_LOCUSTS, "Plague of Locusts", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_LOSS_1,
				new Achievement(AchievementID.SKIRMISH_LOSS_1, "Learn from Your Mistakes", string.Empty, 1)
			},
			{
				AchievementID.SKIRMISH_WINS_10,
				new Achievement(AchievementID.SKIRMISH_WINS_10, StatID.skirmish_win_count, "Training Is the Path to Victory", string.Empty, 10)
			},
			{
				AchievementID.SKIRMISH_WINS_50,
				new Achievement(AchievementID.SKIRMISH_WINS_50, StatID.skirmish_win_count, "Getting the Hang of It", string.Empty, 50)
			},
			{
				AchievementID.SKIRMISH_WINS_100,
				new Achievement(AchievementID.SKIRMISH_WINS_100, StatID.skirmish_win_count, "Champion of the Arena", string.Empty, 100)
			},
			{
				AchievementID.MP_MATCH_5,
				new Achievement(AchievementID.MP_MATCH_5, StatID.online_match_count, "Rookie", string.Empty, 5)
			},
			{
				AchievementID.MP_MATCH_50,
				new Achievement(AchievementID.MP_MATCH_50, StatID.online_match_count, "Seasoned MechWarrior", string.Empty, 50)
			},
			{
				AchievementID.MP_MATCH_100,
				new Achievement(AchievementID.MP_MATCH_100, StatID.online_match_count, "Grizzled Vet", string.Empty, 100)
			},
			{
				AchievementID.MP_WINS_1,
				new Achievement(AchievementID.MP_WINS_1, StatID.online_win_count, "Good Start", string.Empty, 1)
			},
			{
				AchievementID.MP_WINS_25,
				new Achievement(AchievementID.MP_WINS_25, StatID.online_win_count, "Champion in the Making", string.Empty, 25)
			},
			{
				AchievementID.MP_WINS_50,
				new Achievement(AchievementID.MP_WINS_50, StatID.online_win_count, "MechDominator", string.Empty, 50)
			},
			{
				AchievementID.MP_WINS_100,
				new Achievement(AchievementID.MP_WINS_100, StatID.online_win_count, "Legendary MechCommander", string.Empty, 100)
			},
			{
				AchievementID.MP_LOSSES_10,
				new Achievement(AchievementID.MP_LOSSES_10, StatID.online_loss_count, "Try, Try Again", string.Empty, 10)
			},
			{
				AchievementID.MP_WIN_3VS4,
				new Achievement(AchievementID.MP_WIN_3VS4, "Who's the Underdog?", string.Empty, 1)
			},
			{
				AchievementID.MP_ELLAVIO_VIRUS,
				new Achievement(AchievementID.MP_ELLAVIO_VIRUS, "Holt's Gon' Give It to Ya", "Played someone who has this achievement (and therefore has battled Brightforge developer/BT tourney champ Dana Holt or someone else who has)", 1)
			},
			{
				AchievementID.SECRET_PILOT_EJECT_20,
				new Achievement(AchievementID.SECRET_PILOT_EJECT_20, StatID.eject_count, "Coward of the Periphery", string.Empty, 20)
			},
			{
				AchievementID.SECRET_KAMIKAZE,
				new Achievement(AchievementID.SECRET_KAMIKAZE, "Blaze of Glory", string.Empty, 1)
			},
			{
				AchievementID.SECRET_HIGHLANDER_BURIAL,
				new Achievement(AchievementID.SECRET_HIGHLANDER_BURIAL, string.Empty, string.Empty, 1)
			},
			{
				AchievementID.SECRET_URBIE_DFA,
				new Achievement(AchievementID.SECRET_URBIE_DFA, "Humpty Jumpty", string.Empty, 1)
			},
			{
				AchievementID.SECRET_URBIE_FIRE,
				new Achievement(AchievementID.SECRET_URBIE_FIRE, "Trash Can Fire!", string.Empty, 1)
			},
			{
				AchievementID.SECRET_TIS_A_SCRATCH,
				new Achievement(AchievementID.SECRET_TIS_A_SCRATCH, "Tis But a Scratch", string.Empty, 1)
			},
			{
				AchievementID.SECRET_FLESH_WOUND,
				new Achievement(AchievementID.SECRET_FLESH_WOUND, "It's Just a Flesh Wound", string.Empty, 1)
			},
			{
				AchievementID.SECRET_IM_INVINCIBLE,
				new Achievement(AchievementID.SECRET_IM_INVINCIBLE, "I'm Invincible!", string.Empty, 1)
			},
			{
				AchievementID.SECRET_CALL_IT_A_DRAW,
				new Achievement(AchievementID.SECRET_CALL_IT_A_DRAW, "We'll Call It a Draw", string.Empty, 1)
			},
			{
				AchievementID.SECRET_YOUR_OWN_SIZE,
				new Achievement(AchievementID.SECRET_YOUR_OWN_SIZE, "Pick On Someone Your Own Size", string.Empty, 1)
			},
			{
				AchievementID.SECRET_RASPUTIN,
				new Achievement(AchievementID.SECRET_RASPUTIN, "You Can't Kill Me!", string.Empty, 1)
			},
			{
				AchievementID.SECRET_TRASHMEN,
				new Achievement(AchievementID.SECRET_TRASHMEN, "The Trashmen Cometh", string.Empty, 1)
			},
			{
				AchievementID.SECRET_DEADLIEST_CATCH,
				new Achievement(AchievementID.SECRET_DEADLIEST_CATCH, "The Deadliest Catch", string.Empty, 1)
			},
			{
				AchievementID.SECRET_RETREAT_10,
				new Achievement(AchievementID.SECRET_RETREAT_10, StatID.contract_retreat, "Run Away Faster!", string.Empty, 10)
			},
			{
				AchievementID.SECRET_THREE_ON_ONE,
				new Achievement(AchievementID.SECRET_THREE_ON_ONE, "Age-Old Question", string.Empty, 1)
			},
			{
				AchievementID.SECRET_ATLAS_SHRUGGED,
				new Achievement(AchievementID.SECRET_ATLAS_SHRUGGED, "Atlas Shrugged", string.Empty, 1)
			},
			{
				AchievementID.SECRET_ONE_MECH_ARMY,
				new Achievement(AchievementID.SECRET_ONE_MECH_ARMY, "One 'Mech Army", string.Empty, 1)
			},
			{
				AchievementID.SECRET_FLAME_ON,
				new Achievement(AchievementID.SECRET_FLAME_ON, "Flame On!", string.Empty, 1)
			},
			{
				AchievementID.SECRET_HOT_IN_HERE,
				new Achievement(AchievementID.SECRET_HOT_IN_HERE, "Is It Hot in Here?", string.Empty, 1)
			},
			{
				AchievementID.SECRET_CREDITS,
				new Achievement(AchievementID.SECRET_CREDITS, "Special Thanks To You, Too!", string.Empty, 1)
			},
			{
				AchievementID.SECRET_BETA_STRIKE,
				new Achievement(AchievementID.SECRET_BETA_STRIKE, "Beta Strike", string.Empty, 1)
			},
			{
				AchievementID.SECRET_COMPLETE_ROSTER,
				new Achievement(AchievementID.SECRET_COMPLETE_ROSTER, "Complete Roster", string.Empty, 1)
			},
			{
				AchievementID.SIM_5_MIL,
				new Achievement(AchievementID.SIM_5_MIL, "5 Millionaire", string.Empty, 1)
			},
			{
				AchievementID.SIM_10_MIL,
				new Achievement(AchievementID.SIM_10_MIL, "10 Millionaire", string.Empty, 1)
			},
			{
				AchievementID.SIM_20_MIL,
				new Achievement(AchievementID.SIM_20_MIL, "Big Money, Big Prizes", string.Empty, 1)
			},
			{
				AchievementID.SIM_MW_GUTS,
				new Achievement(AchievementID.SIM_MW_GUTS, "No Guts, No Galaxy", string.Empty, 1)
			},
			{
				AchievementID.SIM_MW_TACTICS,
				new Achievement(AchievementID.SIM_MW_TACTICS, "Master Tactician", string.Empty, 1)
			},
			{
				AchievementID.SIM_MW_GUNNERY,
				new Achievement(AchievementID.SIM_MW_GUNNERY, "Deadeye", string.Empty, 1)
			},
			{
				AchievementID.SIM_MW_PILOTING,
				new Achievement(AchievementID.SIM_MW_PILOTING, "Danger Zone", string.Empty, 1)
			},
			{
				AchievementID.SIM_HIRE_MW_5,
				new Achievement(AchievementID.SIM_HIRE_MW_5, StatID.mw_hire_count, "Hope They Last", string.Empty, 5)
			},
			{
				AchievementID.SIM_HIRE_MW_25,
				new Achievement(AchievementID.SIM_HIRE_MW_25, StatID.mw_hire_count, "Who's Next?", string.Empty, 25)
			},
			{
				AchievementID.SIM_HIRE_MW_50,
				new Achievement(AchievementID.SIM_HIRE_MW_50, StatID.mw_hire_count, "Keep 'Em Coming", string.Empty, 50)
			},
			{
				AchievementID.SIM_HIRE_MW_100,
				new Achievement(AchievementID.SIM_HIRE_MW_100, StatID.mw_hire_count, "MechWarrior Factory", string.Empty, 100)
			},
			{
				AchievementID.SIM_CONTRACTS_1,
				new Achievement(AchievementID.SIM_CONTRACTS_1, StatID.contract_complete, "Of Mercenary Mind", string.Empty, 1)
			},
			{
				AchievementID.SIM_CONTRACTS_10,
				new Achievement(AchievementID.SIM_CONTRACTS_10, StatID.contract_complete, "Work Is Steady", string.Empty, 10)
			},
			{
				AchievementID.SIM_CONTRACTS_25,
				new Achievement(AchievementID.SIM_CONTRACTS_25, StatID.contract_complete, "Living the Mercenary Life", string.Empty, 25)
			},
			{
				AchievementID.SIM_CONTRACTS_50,
				new Achievement(AchievementID.SIM_CONTRACTS_50, StatID.contract_complete, "A Mercenary's Work Is Never Done", string.Empty, 50)
			},
			{
				AchievementID.SIM_CONTRACTS_100,
				new Achievement(AchievementID.SIM_CONTRACTS_100, StatID.contract_complete, "Legend of the Periphery", string.Empty, 100)
			},
			{
				AchievementID.SIM_RETREAT_1,
				new Achievement(AchievementID.SIM_RETREAT_1, StatID.contract_retreat, "In Over Your Head", string.Empty, 1)
			},
			{
				AchievementID.SIM_NEGOTIATE_SALVAGE,
				new Achievement(AchievementID.SIM_NEGOTIATE_SALVAGE, "Gimme the Goods", string.Empty, 1)
			},
			{
				AchievementID.SIM_NEGOTIATE_REP,
				new Achievement(AchievementID.SIM_NEGOTIATE_REP, "Of Noble Heart", string.Empty, 1)
			},
			{
				AchievementID.SIM_PURCHASE_MECH,
				new Achievement(AchievementID.SIM_PURCHASE_MECH, "Fresh Off the Lot", string.Empty, 1)
			},
			{
				AchievementID.MECHLAB_REFIT_25,
				new Achievement(AchievementID.MECHLAB_REFIT_25, StatID.ml_refit_count, "Tinkerer", string.Empty, 25)
			},
			{
				AchievementID.MECHLAB_REFIT_50,
				new Achievement(AchievementID.MECHLAB_REFIT_50, StatID.ml_refit_count, "Years of Sweat", string.Empty, 50)
			},
			{
				AchievementID.MECHLAB_BALLISTIC_WEAPONS,
				new Achievement(AchievementID.MECHLAB_BALLISTIC_WEAPONS, "Bullet Farmer", string.Empty, 1)
			},
			{
				AchievementID.MECHLAB_ENERGY_WEAPONS,
				new Achievement(AchievementID.MECHLAB_ENERGY_WEAPONS, "Laser Show", string.Empty, 1)
			},
			{
				AchievementID.MECHLAB_SMALL_WEAPONS,
				new Achievement(AchievementID.MECHLAB_SMALL_WEAPONS, "Punchmaster 6000", string.Empty, 1)
			},
			{
				AchievementID.MECHLAB_MISSILE_WEAPONS,
				new Achievement(AchievementID.MECHLAB_MISSILE_WEAPONS, "Raining Fire", string.Empty, 1)
			},
			{
				AchievementID.MECHLAB_TOTALLY_AWESOME,
				new Achievement(AchievementID.MECHLAB_TOTALLY_AWESOME, "Totally Awesome", string.Empty, 1)
			},
			{
				AchievementID.MECHLAB_REPAIR_ORDER_25,
				new Achievement(AchievementID.MECHLAB_REPAIR_ORDER_25, StatID.ml_repair_count, "Saving the Metal!", string.Empty, 25)
			},
			{
				AchievementID.MECHLAB_TANK_UP,
				new Achievement(AchievementID.MECHLAB_TANK_UP, "Tank Up", string.Empty, 1)
			},
			{
				AchievementID.MECHLAB_BUILT_10,
				new Achievement(AchievementID.MECHLAB_BUILT_10, StatID.ml_built_count, "Look What I Made", string.Empty, 10)
			},
			{
				AchievementID.SIM_ALLY_DAVION,
				new Achievement(AchievementID.SIM_ALLY_DAVION, "By Freedom's Sword", string.Empty, 1)
			},
			{
				AchievementID.SIM_ALLY_STEINER,
				new Achievement(AchievementID.SIM_ALLY_STEINER, "Indomitable Will", string.Empty, 1)
			},
			{
				AchievementID.SIM_ALLY_LIAO,
				new Achievement(AchievementID.SIM_ALLY_LIAO, "One Vision", string.Empty, 1)
			},
			{
				AchievementID.SIM_ALLY_KURITA,
				new Achievement(AchievementID.SIM_ALLY_KURITA, "Honor The Dragon", string.Empty, 1)
			},
			{
				AchievementID.SIM_ALLY_MARIK,
				new Achievement(AchievementID.SIM_ALLY_MARIK, "We Stand United", string.Empty, 1)
			},
			{
				AchievementID.SIM_ALLY_MAGISTRACY,
				new Achievement(AchievementID.SIM_ALLY_MAGISTRACY, "Hail to the Queens", string.Empty, 1)
			},
			{
				AchievementID.SIM_ALLY_TAURIAN,
				new Achievement(AchievementID.SIM_ALLY_TAURIAN, "Loyal to the Periphery", string.Empty, 1)
			},
			{
				AchievementID.STORY_IRONMAN,
				new Achievement(AchievementID.STORY_IRONMAN, "I Am Iron Man!", string.Empty, 1)
			},
			{
				AchievementID.STORY_SCAVENGER,
				new Achievement(AchievementID.STORY_SCAVENGER, StatID.ml_scavenger_count, "Professional Scavenger", string.Empty, 10)
			},
			{
				AchievementID.SIM_STILL_ALIVE,
				new Achievement(AchievementID.SIM_STILL_ALIVE, "Still Alive", string.Empty, 1)
			},
			{
				AchievementID.SIM_CAREER_COMPLETE,
				new Achievement(AchievementID.SIM_CAREER_COMPLETE, "Survived A Mercenary Career", string.Empty, 1)
			},
			{
				AchievementID.SIM_CAREER_IRONMAN,
				new Achievement(AchievementID.SIM_CAREER_IRONMAN, "PLACEHOLDER_CAREER_IRONMAN", "Completed Career Mode with Iron Man enabled", 1)
			},
			{
				AchievementID.SIM_CAREER_VETERAN,
				new Achievement(AchievementID.SIM_CAREER_VETERAN, "A Veteran Mercenary", string.Empty, 1)
			},
			{
				AchievementID.SIM_CAREER_ELITE,
				new Achievement(AchievementID.SIM_CAREER_ELITE, "An Elite Mercenary", string.Empty, 1)
			},
			{
				AchievementID.SIM_CAREER_LEGENDARY,
				new Achievement(AchievementID.SIM_CAREER_LEGENDARY, "A Legendary Mercenary", string.Empty, 1)
			},
			{
				AchievementID.SECRET_ALL_10S,
				new Achievement(AchievementID.SECRET_ALL_10S, "Top of the Crew", string.Empty, 1)
			},
			{
				AchievementID.SECRET_ALLY_PIRATES,
				new Achievement(AchievementID.SECRET_ALLY_PIRATES, "Yar Har Fiddle Dee Dee", string.Empty, 1)
			},
			{
				AchievementID.SECRET_CAREER_KERENSKY,
				new Achievement(AchievementID.SECRET_CAREER_KERENSKY, "A Career Unheard of in Over Two Centuries", string.Empty, 1)
			},
			{
				AchievementID.SECRET_DEKKER_LIVES,
				new Achievement(AchievementID.SECRET_DEKKER_LIVES, "I Thought You Were Dead", string.Empty, 1)
			}
		};
	}
}
