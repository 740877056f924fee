/*
 * Gives a debug panel for live audio mixing: five centered sliders edit master, music, voice, SFX
 * and ambience volume, and two toggles edit subtitles and pilot voice-over. A slider change goes
 * through UpdateSlider, which records the value in a current* field and at once sends it to the
 * matching Wwise RTPC. Voice and SFX changes may also play one test sound. Each frame, Update
 * compares the current* fields with the original* snapshot, and on any difference writes all
 * settings to AudioEventManager and saves them. InitSettings must run first so both field sets and
 * the widgets start from the stored settings.
 */
using BattleTech.UI.TMProWrapper;
using Newtonsoft.Json;
using UIWidgets;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfPanl_DBG_audioModule")]
    public class AudioDebugModule : UIModule, IDebugModule {

        /// <summary>
        /// Each slider is centered, so its Value sits 50 below the stored volume; GetSliderValue
        /// and SetSliderValue convert between the two.
        /// </summary>
        [SerializeField]
        CenteredSlider MasterVolumeSlider;

        [SerializeField]
        CenteredSlider MusicVolumeSlider;

        [SerializeField]
        CenteredSlider VoiceVolumeSlider;

        [SerializeField]
        CenteredSlider SFXVolumeSlider;

        [SerializeField]
        CenteredSlider AmbienceVolumeSlider;

        public Toggle SubtitlesToggle;
        public Toggle PilotVOToggle;

        /// <summary>
        /// Shared by the voice and SFX test sounds, so only one test sound plays at a time;
        /// TestAudioCallback clears it when the event ends, and ResetTest clears it directly.
        /// </summary>
        private bool isPlayingTestAudio;

        // Data only
        private float originalVolumeMaster, originalVolumeMusic, originalVolumeVoice, originalVolumeSFX, originalVolumeAmbience;
        private bool originalUseSubtitles, originalUsePilotVO;
        /// <summary>
        /// These hold what the widgets show now, while the original* fields above hold what was
        /// last saved; HasChanged compares the two sets.
        /// </summary>
        private float currentVolumeMaster, currentVolumeMusic, currentVolumeVoice, currentVolumeSFX, currentVolumeAmbience;
        private bool currentUseSubtitles, currentUsePilotVO;

        public string Name {
            get { return "DBGAudio"; }
        }
        
        /// <summary>
        /// Any slider or toggle edit is saved on the frame after it happens, because HasChanged
        /// also resets the snapshot and so reports each change once.
        /// </summary>
        protected override void Update() {
            base.Update();

            // If we have a change, we should automatically save?
            if (HasChanged()) {
                SaveSettings();
            }
        }

        /// <summary>
        /// The caller passes a key naming the slider that moved; a key not listed here changes
        /// nothing. The RTPC is applied at once, and Update persists the value later.
        /// </summary>
        public void UpdateSlider(string val) {
            if (val == "master") {
                currentVolumeMaster = GetSliderValue(MasterVolumeSlider);
                // Set the volume here temporarily
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_master, currentVolumeMaster);
            }
            else if (val == "music") {
                currentVolumeMusic = GetSliderValue(MusicVolumeSlider);
                // Set the volume here temporarily
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_music, currentVolumeMusic);
            }
            else if (val == "voice") {
                currentVolumeVoice = GetSliderValue(VoiceVolumeSlider);
                // Set the volume here temporarily
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_vo, currentVolumeVoice);
                // One slider drives both the general voice RTPC and the pilot voice RTPC.
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_vo_pilots, currentVolumeVoice);

                if (!isPlayingTestAudio) {
                    isPlayingTestAudio = true;
                    // Play a test VO line, "dialog_lines_computer_ai"
                    AudioSwitch_dialog_lines_computer_ai computerLine = AudioSwitch_dialog_lines_computer_ai.access_granted;

                    // Range with int bounds gives 0 to 99. The first five lines get 15 values
                    // each, the next gets 22 (75–96), the next gets 2 (97–98), and the last gets
                    // only 99.
                    int roll = UnityEngine.Random.Range(0, 100);
                    if (roll < 15) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.access_granted;
                    }
                    else if (roll < 30) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.access_denied;
                    }
                    else if (roll < 45) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.mech_powerup_enemy;
                    }
                    else if (roll < 60) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.objective_complete_yes;
                    }
                    else if (roll < 75) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.warning_airstrike_inbound;
                    }
                    else if (roll < 97) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.welcome_generic;
                    }
                    else if (roll < 99) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.sorry_dave;
                    }
                    else if (roll < 100) {
                        computerLine = AudioSwitch_dialog_lines_computer_ai.commander_rockhouse;
                    }

                    // The switch is set on the same global object before the event is posted, so
                    // the event plays the chosen line.
                    WwiseManager.SetSwitch<AudioSwitch_dialog_lines_computer_ai>(computerLine, WwiseManager.GlobalAudioObject);
                    // TestAudioCallback receives the end of this event and allows the next test
                    // sound.
                    WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_play_computer_ai, WwiseManager.GlobalAudioObject, this.TestAudioCallback, null);

                }
            }
            else if (val == "sfx") {
                currentVolumeSFX = GetSliderValue(SFXVolumeSlider);
                // Set the volume here temporarily
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_sfx_ui, currentVolumeSFX);
                
                if (!isPlayingTestAudio) {
                    isPlayingTestAudio = true;
                    // Play 'ui_generic_confirm'
                    WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_generic_confirm, WwiseManager.GlobalAudioObject, this.TestAudioCallback, null);
                }
            }
            else if (val == "ambience") {
                currentVolumeAmbience = GetSliderValue(AmbienceVolumeSlider);
                // Set the volume here temporarily
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_ambience, currentVolumeAmbience);
            }

        }

        /// <summary>
        /// A slider Value of -20 reads as a volume of 30, and 0 reads as 50.
        /// </summary>
        private float GetSliderValue(CenteredSlider slider) {
            // Get rounded value
            return (slider.Value + 50f);
        }

        private void SetSliderValue(CenteredSlider slider, float value) {
            // Stored volumes are rounded to whole slider steps: 72.4 becomes RoundToInt(22.4) =
            // 22, which GetSliderValue later reads back as 72.
            slider.Value = Mathf.RoundToInt(value - 50f);
        }

        /// <summary>
        /// Works like UpdateSlider, with a key for each toggle; the new flag is saved by Update on
        /// the next frame.
        /// </summary>
        public void OnToggleChanged(string val) {
            if (val == "useSubtitles") {
                currentUseSubtitles = SubtitlesToggle.isOn;
            }
            else if (val == "usePilotVO") {
                currentUsePilotVO = PilotVOToggle.isOn;

                // Set volume the new bound value
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_vo_pilots, currentVolumeVoice);
            }
        }

        private void TestAudioCallback(object in_cookie, AkCallbackType in_type, object in_info) {
            // Other callback types leave the flag set.
            if (in_type == AkCallbackType.AK_EndOfEvent) {
                isPlayingTestAudio = false;
            }
        }

        /// <summary>
        /// Copies the stored settings into both field sets, so HasChanged sees no difference and
        /// nothing is saved until the user edits a value.
        /// </summary>
        public void InitSettings() {

            // The flag stays set while the widgets are filled in below, so no test sound can start
            // until ResetTest clears it at the end.
            isPlayingTestAudio = true;

            // New Sliders
            originalVolumeMaster = AudioEventManager.MasterVolume;
            originalVolumeMusic = AudioEventManager.MusicVolume;
            originalVolumeVoice = AudioEventManager.VoiceVolume;
            originalVolumeSFX = AudioEventManager.SFXVolume;
            originalVolumeAmbience = AudioEventManager.AmbienceVolume;

            originalUseSubtitles = AudioEventManager.UseSubtitles;
            originalUsePilotVO = AudioEventManager.UsePilotVO;

            // Initial Setup -- default to the original values
            currentVolumeMaster = originalVolumeMaster;
            currentVolumeMusic = originalVolumeMusic;
            currentVolumeVoice = originalVolumeVoice;
            currentVolumeSFX = originalVolumeSFX;
            currentVolumeAmbience = originalVolumeAmbience;
            currentUseSubtitles = originalUseSubtitles;
            currentUsePilotVO = originalUsePilotVO;

            // Now actually update the sliders
            SetSliderValue(MasterVolumeSlider, currentVolumeMaster);
            SetSliderValue(MusicVolumeSlider, currentVolumeMusic);
            SetSliderValue(VoiceVolumeSlider, currentVolumeVoice);
            SetSliderValue(SFXVolumeSlider, currentVolumeSFX);
            SetSliderValue(AmbienceVolumeSlider, currentVolumeAmbience);
            // Update toggle values
            SubtitlesToggle.isOn = currentUseSubtitles;
            PilotVOToggle.isOn = currentUsePilotVO;
            
            ResetTest();
        }

        public void ResetTest() {
            isPlayingTestAudio = false;
        }

        /// <summary>
        /// This does more than test: on a difference it copies the current values into the
        /// snapshot, so a second call returns false until another edit is made.
        /// </summary>
        private bool HasChanged() {
            // Only change if we have to
            if (currentVolumeMaster != originalVolumeMaster || currentVolumeMusic != originalVolumeMusic || currentVolumeVoice != originalVolumeVoice
                || currentVolumeSFX != originalVolumeSFX || currentVolumeAmbience != originalVolumeAmbience || currentUseSubtitles != originalUseSubtitles
                || currentUsePilotVO != originalUsePilotVO) {

                this.originalVolumeMaster = currentVolumeMaster;
                this.originalVolumeMusic = currentVolumeMusic;
                this.originalVolumeVoice = currentVolumeVoice;
                this.originalVolumeSFX = currentVolumeSFX;
                this.originalVolumeAmbience = currentVolumeAmbience;
                this.originalUseSubtitles = currentUseSubtitles;
                this.originalUsePilotVO = currentUsePilotVO;

                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// All seven values are written together, even if only one changed, before
        /// SaveAudioSettings persists them.
        /// </summary>
        private void SaveSettings() {

            AudioEventManager.MasterVolume = currentVolumeMaster;
            AudioEventManager.MusicVolume = currentVolumeMusic;
            AudioEventManager.VoiceVolume = currentVolumeVoice;
            AudioEventManager.SFXVolume = currentVolumeSFX;
            AudioEventManager.AmbienceVolume = currentVolumeAmbience;
            AudioEventManager.UseSubtitles = currentUseSubtitles;
            AudioEventManager.UsePilotVO = currentUsePilotVO;

            AudioEventManager.SaveAudioSettings();
        }

    }
}
