/*
 * Edits audio settings in a settings panel, holding each volume and switch twice: the values
 * loaded from AudioEventManager when the panel opens, and the player's pending edits. Slider moves
 * are pushed to Wwise at once as RTPCs so the player hears the change; the new values reach
 * AudioEventManager and are stored only when SaveSettings runs. Update decides when a slider
 * change is applied: at once for master, music and ambience, and only on mouse release for the
 * others. A shared flag, isPlayingTestAudio, keeps preview sounds from overlapping and silences
 * them while the code itself is setting the widgets.
 */
using System;
using InControl;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;
using ZENVORIA;

namespace BattleTech.UI
{
    // panel for controlling audio settings
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_audioModule")]
    public class AudioSettingsModule : SettingsModule
    {
        public CenteredSlider MasterVolumeSlider;
        public CenteredSlider MusicVolumeSlider;
        public CenteredSlider VoiceVolumeSlider;
        public CenteredSlider SFXVolumeSlider;
        public CenteredSlider AmbienceVolumeSlider;
        public CenteredSlider CinematicVolumeSlider;
        public Toggle SubtitlesToggle;
        public Toggle PilotVOToggle;
        public Toggle PlayInBackgroundToggle;

        /// <summary>
        /// True while a preview sound is playing or while code is setting widgets; preview branches
        /// in ApplyUpdatedSlider and OnToggleChanged run only while it is false.
        /// </summary>
        private bool isPlayingTestAudio = false;

        /// <summary>
        /// Snapshot taken in InitSettings; RevertSettings restores it and HasUnsavedChanges
        /// compares against it.
        /// </summary>
        private float originalVolumeMaster;
        private float originalVolumeMusic;
        private float originalVolumeVoice;
        private float originalVolumeSFX;
        private float originalVolumeAmbience;
        private float originalVolumeCinematic;
        private bool originalUseSubtitles;
        private bool originalUsePilotVO;
        private bool originalPlayInBackground;

        /// <summary>
        /// Pending edits, on the same 0 to 100 volume scale as AudioEventManager; copied back only
        /// in SaveSettings.
        /// </summary>
        private float currentVolumeMaster;
        private float currentVolumeMusic;
        private float currentVolumeVoice;
        private float currentVolumeSFX;
        private float currentVolumeAmbience;
        private float currentVolumeCinematic;
        private bool currentUseSubtitles;
        private bool currentUsePilotVO;
        private bool currentPlayInBackground;

        /// <summary>
        /// Key of the slider being dragged ("master", "music", "voice", "sfx", "ambient" or
        /// "cinematics"), set by UpdateSlider and read by Update; empty means nothing pending.
        /// </summary>
        private string updatingSlider = "";

        public override string GetName()
        {
            return Localize.Strings.T("Audio");
        }

        public override void InitSettings()
        {
            base.InitSettings();

            // Raised before the widgets are set so that any preview branch reached during setup
            // stays silent; ResetTest lowers it at the end.
            isPlayingTestAudio = true;

            originalVolumeMaster = AudioEventManager.MasterVolume;
            originalVolumeMusic = AudioEventManager.MusicVolume;
            originalVolumeVoice = AudioEventManager.VoiceVolume;
            originalVolumeSFX = AudioEventManager.SFXVolume;
            originalVolumeAmbience = AudioEventManager.AmbienceVolume;
            originalVolumeCinematic = AudioEventManager.CinematicVolume;
            originalUseSubtitles = AudioEventManager.UseSubtitles;
            originalUsePilotVO = AudioEventManager.UsePilotVO;
            originalPlayInBackground = AudioEventManager.PlayInBackground;

            currentVolumeMaster = originalVolumeMaster;
            currentVolumeMusic = originalVolumeMusic;
            currentVolumeVoice = originalVolumeVoice;
            currentVolumeSFX = originalVolumeSFX;
            currentVolumeAmbience = originalVolumeAmbience;
            currentVolumeCinematic = originalVolumeCinematic;
            currentUseSubtitles = originalUseSubtitles;
            currentUsePilotVO = originalUsePilotVO;
            currentPlayInBackground = originalPlayInBackground;

            // Volumes are shifted onto the centred slider scale by SetSliderValue, so 100 shows as
            // slider value 50.
            SetSliderValue(MasterVolumeSlider, currentVolumeMaster);
            SetSliderValue(MusicVolumeSlider, currentVolumeMusic);
            SetSliderValue(VoiceVolumeSlider, currentVolumeVoice);
            SetSliderValue(SFXVolumeSlider, currentVolumeSFX);
            SetSliderValue(AmbienceVolumeSlider, currentVolumeAmbience);
            SetSliderValue(CinematicVolumeSlider, currentVolumeCinematic);
            SubtitlesToggle.isOn = currentUseSubtitles;
            PilotVOToggle.isOn = currentUsePilotVO;
            PlayInBackgroundToggle.isOn = currentPlayInBackground;

            ResetTest();
        }

        protected override void Update()
        {
            base.Update();

            // Runs every frame; an empty key means no slider is being dragged.
            if (!string.IsNullOrEmpty(updatingSlider))
            {
                // use RTPCs for simple sliders
                if (updatingSlider == "master" || updatingSlider == "music" || updatingSlider == "ambient")
                {
                    // The key is not cleared on this branch, so these three sliders are reapplied
                    // every frame until UpdateSlider sets another key.
                    ApplyUpdatedSlider(updatingSlider);
                }
                else 
                {
                    // lock slider changes to client frame with mouse button
                    if (BTInput.Instance.Mouse_LeftButton().WasReleased)
                    {
                        ApplyUpdatedSlider(updatingSlider);
                        // Cleared only after the release, so one drag is applied once.
                        updatingSlider = "";
                    }
                }
            }
        }
        
        public void ResetTest()
        {
            isPlayingTestAudio = false;
        }

        /// <summary>
        /// Only records which slider moved; Update decides when the value is applied.
        /// </summary>
        public void UpdateSlider(string val)
        {
            updatingSlider = val;
        }

        /// <summary>
        /// Applies the slider named by val, or all six for "all", reading each slider into its
        /// current field and, except for cinematics, setting the matching Wwise RTPC. Any other key
        /// changes nothing.
        /// </summary>
        private void ApplyUpdatedSlider(string val)
        {
            if (val == "master" || val == "all")
            {
                currentVolumeMaster = GetSliderValue(MasterVolumeSlider);
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_master, currentVolumeMaster);
            }

            if (val == "music" || val == "all")
            {
                currentVolumeMusic = GetSliderValue(MusicVolumeSlider);
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_music, currentVolumeMusic);
            }

            if (val == "voice" || val == "all")
            {
                currentVolumeVoice = GetSliderValue(VoiceVolumeSlider);
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_vo, currentVolumeVoice);
                // One voice slider drives both the general voice RTPC and the pilot voice RTPC.
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_vo_pilots, currentVolumeVoice);

                // easter egg to play sorry dave sound
                if (!isPlayingTestAudio)
                {
                    isPlayingTestAudio = true;
                    // Random.Range with int bounds leaves out the upper bound, so randVal is 0 to
                    // 100 and each of the two rare lines has a 1 in 101 chance. Every other value
                    // plays nothing, but the flag stays raised until a callback clears it or
                    // ResetTest runs.
                    int randVal = UnityEngine.Random.Range(0, 101);
                    if (randVal == 99)
                    {
                        WwiseManager.SetSwitch(AudioSwitch_dialog_lines_computer_ai.sorry_dave, WwiseManager.GlobalAudioObject);
                        WwiseManager.PostEvent(AudioEventList_vo.vo_play_computer_ai, WwiseManager.GlobalAudioObject, TestAudioCallback);
                    }
                    else if (randVal == 100)
                    {
                        WwiseManager.SetSwitch(AudioSwitch_dialog_lines_computer_ai.commander_rockhouse, WwiseManager.GlobalAudioObject);
                        WwiseManager.PostEvent(AudioEventList_vo.vo_play_computer_ai, WwiseManager.GlobalAudioObject, TestAudioCallback);
                    }
                }
                
            }

            if (val == "sfx" || val == "all")
            {
                currentVolumeSFX = GetSliderValue(SFXVolumeSlider);
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_sfx_ui, currentVolumeSFX);
            }

            if (val == "ambient" || val == "all")
            {
                currentVolumeAmbience = GetSliderValue(AmbienceVolumeSlider);
                WwiseManager.SetRTPC(AudioRTPCList.bt_volume_ambience, currentVolumeAmbience);
            }

            // Cinematic volume is only stored here; no RTPC is set for it.
            if (val == "cinematics" || val == "all")
            {
                currentVolumeCinematic = GetSliderValue(CinematicVolumeSlider);
            }
        }

        /// <summary>
        /// Keys are "useSubtitles", "usePilotVO" and "playInBackground"; each stores the toggle's
        /// state and plays a confirm sound unless a preview is already running.
        /// </summary>
        public void OnToggleChanged(string val)
        {
            if (val == "useSubtitles")
            {
                currentUseSubtitles = SubtitlesToggle.isOn;
                if (!isPlayingTestAudio)
                {
                    isPlayingTestAudio = true;
                    WwiseManager.PostEvent(AudioEventList_ui.ui_generic_confirm, WwiseManager.GlobalAudioObject, TestAudioCallback);
                }
            }
            else if (val == "usePilotVO")
            {
                currentUsePilotVO = PilotVOToggle.isOn;
                if (!isPlayingTestAudio)
                {
                    isPlayingTestAudio = true;
                    WwiseManager.PostEvent(AudioEventList_ui.ui_generic_confirm, WwiseManager.GlobalAudioObject, TestAudioCallback);
                }
            }
            else if (val == "playInBackground")
            {
                currentPlayInBackground = PlayInBackgroundToggle.isOn;
                // Play-in-background is pushed to the live WwiseManager at once, while subtitles
                // and pilot VO are only stored until SaveSettings.
                WwiseManager.Instance.playInBackground = currentPlayInBackground;

                if (!isPlayingTestAudio)
                {
                    isPlayingTestAudio = true;
                    WwiseManager.PostEvent(AudioEventList_ui.ui_generic_confirm, WwiseManager.GlobalAudioObject, TestAudioCallback);
                }
            }
        }

        /// <summary>
        /// Wwise calls this for the preview events posted above; only the end-of-event callback
        /// clears the flag, so the next preview can play.
        /// </summary>
        private void TestAudioCallback(object in_cookie, AkCallbackType in_type, object in_info)
        {
            if (in_type == AkCallbackType.AK_EndOfEvent)
            {
                isPlayingTestAudio = false;
            }
        }

        /// <summary>
        /// Converts the centred slider position back to a volume: slider -50 gives 0, slider 0
        /// gives 50, slider 50 gives 100.
        /// </summary>
        private float GetSliderValue(CenteredSlider slider)
        {
            return slider.Value + 50f;
        }

        private void SetSliderValue(CenteredSlider slider, float value)
        {
            // Rounds to whole slider steps, so a volume of 73.6 becomes slider value 24 and reads
            // back as 74.
            slider.Value = Mathf.RoundToInt(value - 50);
        }
        
        public override void RevertSettings()
        {
            base.RevertSettings();

            // Silences previews while the widgets jump back to the snapshot.
            isPlayingTestAudio = true;

            SetSliderValue(MasterVolumeSlider, originalVolumeMaster);
            SetSliderValue(MusicVolumeSlider, originalVolumeMusic);
            SetSliderValue(VoiceVolumeSlider, originalVolumeVoice);
            SetSliderValue(SFXVolumeSlider, originalVolumeSFX);
            SetSliderValue(AmbienceVolumeSlider, originalVolumeAmbience);
            SetSliderValue(CinematicVolumeSlider, originalVolumeCinematic);

            // Reads all six sliders back into the current fields and pushes the restored volumes
            // to Wwise in one pass.
            ApplyUpdatedSlider("all");

            SubtitlesToggle.isOn = originalUseSubtitles;
            PilotVOToggle.isOn = originalUsePilotVO;
            PlayInBackgroundToggle.isOn = originalPlayInBackground;

            ResetTest();
        }

        public override void DefaultSettings()
        {
            base.DefaultSettings();

            isPlayingTestAudio = true;

            // Every volume goes to full scale: 100 is shown as slider 50, and the "all" pass below
            // reads 100 back into each current field.
            SetSliderValue(MasterVolumeSlider, 100);
            SetSliderValue(MusicVolumeSlider, 100);
            SetSliderValue(VoiceVolumeSlider, 100);
            SetSliderValue(SFXVolumeSlider, 100);
            SetSliderValue(AmbienceVolumeSlider, 100);
            SetSliderValue(CinematicVolumeSlider, 100);

            ApplyUpdatedSlider("all");

            SubtitlesToggle.isOn = true;
            PilotVOToggle.isOn = true;
            PlayInBackgroundToggle.isOn = false;

            ResetTest();
        }

        public override void SaveSettings()
        {
            base.SaveSettings();

            // Copies the pending edits into AudioEventManager; SaveAudioSettings then stores them.
            AudioEventManager.MasterVolume = currentVolumeMaster;
            AudioEventManager.MusicVolume = currentVolumeMusic;
            AudioEventManager.VoiceVolume = currentVolumeVoice;
            AudioEventManager.SFXVolume = currentVolumeSFX;
            AudioEventManager.AmbienceVolume = currentVolumeAmbience;
            AudioEventManager.CinematicVolume = currentVolumeCinematic;
            AudioEventManager.UseSubtitles = currentUseSubtitles;
            AudioEventManager.UsePilotVO = currentUsePilotVO;
            AudioEventManager.PlayInBackground = currentPlayInBackground;
            AudioEventManager.SaveAudioSettings();
        }

        public override bool HasUnsavedChanges()
        {
            // True if any of the nine pending values differs from the snapshot; volumes are
            // compared as exact floats.
            if (currentVolumeMaster != originalVolumeMaster ||
                currentVolumeMusic != originalVolumeMusic ||
                currentVolumeVoice != originalVolumeVoice ||
                currentVolumeSFX != originalVolumeSFX ||
                currentVolumeAmbience != originalVolumeAmbience ||
                currentVolumeCinematic != originalVolumeCinematic ||
                currentUseSubtitles != originalUseSubtitles ||
                currentUsePilotVO != originalUsePilotVO ||
                currentPlayInBackground != originalPlayInBackground)
            {
                return true;
            }
            return false;
        }
        
        public override void OnPooled()
        {
            base.OnPooled();
        }

        public override void CacheSettings()
        {
            // Clears the preview flag after CachePosition, so previews can play again.
            CachePosition();

            ResetTest();
        }

        public override void UncacheSettings()
        {
            base.UncacheSettings();
        }
    }
}
