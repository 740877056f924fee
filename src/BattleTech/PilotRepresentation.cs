/*
 * Loads the Wwise voice bank for one pilot when it is built, then plays that pilot's voice-over
 * lines and tracks whether a line is playing and at what priority. Playing a line first interrupts
 * the current pilot voice-over for the actor's team, then sets the Wwise switch from the given
 * enum value and posts the play event. AudioCallback clears the playing state when Wwise reports
 * end-of-event and passes the callback on to AudioEventManager. Per-event local cooldowns live in
 * a dictionary on this object, while global cooldowns are handed to the pilot's team.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA;
using BattleTech.Rendering;
using fastJSON;

namespace BattleTech {
    public class PilotRepresentation {
        public GameRepresentation gameRep;
        public Pilot pilot;
        public AkGameObj audioObject;
        /// <summary>
        /// Holds only positive cooldowns; an event with no entry reads as 0 through
        /// GetLocalVOCooldown.
        /// </summary>
        public Dictionary<VOEvents, int> VOLocalCooldowns = new Dictionary<VOEvents, int>();
        public bool IsPlayingVO { get; private set; }

        /// <summary>
        /// Holds -1 whenever no line is playing; PlayPilotVO sets it and AudioCallback resets it.
        /// </summary>
        public int CurrentVOPriority { get; private set; }

        private bool startedVOStatic;

        public PilotRepresentation(GameRepresentation gameRep, Pilot pilot, AkGameObj audioObject) {
            this.gameRep = gameRep;
            this.pilot = pilot;
            this.audioObject = audioObject;
            this.startedVOStatic = false;

            this.IsPlayingVO = false;
            this.CurrentVOPriority = -1;

            LoadSoundbanks();
        }

        /// <summary>
        /// The player character always gets one fixed bank, and other pilots get "vo_" plus their
        /// pilot definition's voice. A pilot that is neither loads nothing. The name is matched to
        /// AudioBankList ignoring case, and any exception in the try block, including a name with
        /// no matching member, is logged instead of thrown.
        /// </summary>
        private void LoadSoundbanks() {
            startedVOStatic = true;

            if (pilot.IsPlayerCharacter) {
                string voBankString = string.Format("vo_pilot_player_character");

                try {
                    AudioBankList voBankEnum = (AudioBankList)Enum.Parse(typeof(AudioBankList), voBankString, true);

                    WwiseManager.Instance.LoadBank(voBankEnum);
                    WwiseManager.Instance.voBanks.Add(voBankString);
                }
                catch {
                    logger.LogError(string.Format("Spawnable Unit attempting to load a voice ({0}) that does not exist in the AudioBankList", voBankString));
                }

                startedVOStatic = true;

            }
            else if (!string.IsNullOrEmpty(pilot.pilotDef.Voice)) {
                string voBankString = string.Format("vo_{0}", pilot.pilotDef.Voice);

                try {
                    AudioBankList voBankEnum = (AudioBankList)Enum.Parse(typeof(AudioBankList), voBankString, true);

                    WwiseManager.Instance.LoadBank(voBankEnum);
                    WwiseManager.Instance.voBanks.Add(voBankString);
                }
                catch {
                    logger.LogError(string.Format("Spawnable Unit attempting to load a voice ({0}) that does not exist in the AudioBankList", voBankString));
                }
            }

        }

        /// <summary>
        /// A positive value adds or overwrites the entry, and zero or a negative value removes it.
        /// For example, Set(e, 3) followed by Set(e, 0) makes GetLocalVOCooldown(e) return 0.
        /// </summary>
        public void SetLocalVOCooldown(VOEvents voEvent, int cooldown) {
            if (cooldown > 0) {
                this.VOLocalCooldowns[voEvent] = cooldown;
            }
            if (cooldown <= 0) {
                this.VOLocalCooldowns.Remove(voEvent);
            }
        }

        public void SetGlobalVOCooldown(VOEvents voEvent, int cooldown) {
            this.pilot.Team.SetGlobalVOCooldown(voEvent, cooldown);
        }

        /// <summary>
        /// TryGetValue leaves val at its default of 0 when the event has no entry.
        /// </summary>
        public int GetLocalVOCooldown(VOEvents voEvent) {
            int val = 0;
            this.VOLocalCooldowns.TryGetValue(voEvent, out val);
            return val;
        }


        /// <summary>
        /// If the caller passes its own callback, AudioCallback is not registered for this event,
        /// so this instance's playing state is not cleared by it.
        /// </summary>
        public void PlayPilotVO<T>(T VOEnumValue, int priority, AkCallbackManager.EventCallback callback = null, object in_cookie = null) where T : struct, IConvertible {
            // play static vo if necessary
            if (!startedVOStatic) {
                startedVOStatic = true;
                WwiseManager.PostEvent(AudioEventList_vo.vo_static_start_pilot, audioObject);
            }

            // interrupt previous vo play
            AudioEventManager.InterruptPilotVOForTeam(pilot.ParentActor.team);

            // Both branches set the same switch from VOEnumValue and differ only in the event
            // posted: the player-character event or the general pilots event.
            if (pilot.IsPlayerCharacter) {
                WwiseManager.SetSwitch<T>(VOEnumValue, audioObject);
                WwiseManager.PostEvent(AudioEventList_vo.vo_play_pilot_player_character, audioObject, callback != null ? callback : AudioCallback, in_cookie);
            }
            else {
                WwiseManager.SetSwitch(VOEnumValue, audioObject);
                WwiseManager.PostEvent(AudioEventList_vo.vo_play_pilots, audioObject, callback != null ? callback : AudioCallback, in_cookie);
            }

            this.IsPlayingVO = true;
            this.CurrentVOPriority = priority;
        }

        /// <summary>
        /// Only AK_EndOfEvent is handled; any other callback type leaves the state unchanged and is
        /// not forwarded.
        /// </summary>
        public void AudioCallback(object in_cookie, AkCallbackType in_type, object in_info) {
            if (in_type == AkCallbackType.AK_EndOfEvent) {
                this.IsPlayingVO = false;
                this.CurrentVOPriority = -1;

                AudioEventManager.PilotVOAudioCallback(in_cookie, in_type, in_info);
            }
        }

        [NonSerialized, JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("SpawnableUnit");
    }
}
