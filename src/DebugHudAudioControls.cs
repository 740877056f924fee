/*
 * Pushes debug volume sliders into Wwise RTPCs, choosing the slider and RTPC from a category
 * string.
 */
using UnityEngine;
using UIWidgets;

public class DebugHudAudioControls : MonoBehaviour {

    [SerializeField]
    private CenteredSlider MasterVolumeSlider;

    [SerializeField]
    private CenteredSlider MusicVolumeSlider;

    [SerializeField]
    private CenteredSlider VoiceVolumeSlider;

    [SerializeField]
    private CenteredSlider SFXVolumeSlider;

    [SerializeField]
    private CenteredSlider AmbienceVolumeSlider;
	// Use this for initialization
	void Start () {
	
	}

    private void SetSlider(CenteredSlider slider, float value)
    {
    }
    /// <summary>
    /// Keys must match exactly ("master", "music", "voice", "sfx", "ambience"); any other string
    /// changes nothing.
    /// </summary>
    public void UpdateSlider(string val)
    {
        if (val == "master")
        {
            ApplySetting(AudioRTPCList.bt_volume_master, GetSliderValue(MasterVolumeSlider),WwiseManager.GlobalAudioObject);
            
        }
        else if (val == "music")
        {
            ApplySetting(AudioRTPCList.bt_volume_music, GetSliderValue(MusicVolumeSlider), WwiseManager.GlobalAudioObject);
        }
        else if (val == "voice")
        {
            // The voice slider drives two RTPCs, general voice and pilot voice, with the same
            // value.
            ApplySetting(AudioRTPCList.bt_volume_vo, GetSliderValue(VoiceVolumeSlider), WwiseManager.GlobalAudioObject);
            ApplySetting(AudioRTPCList.bt_volume_vo_pilots, GetSliderValue(VoiceVolumeSlider), WwiseManager.GlobalAudioObject);
        }
        else if (val == "sfx")
        {
            ApplySetting(AudioRTPCList.bt_volume_sfx_ui, GetSliderValue(SFXVolumeSlider), WwiseManager.GlobalAudioObject);
        }
        else if (val == "ambience")
        {
            ApplySetting(AudioRTPCList.bt_volume_ambience, GetSliderValue(AmbienceVolumeSlider), WwiseManager.GlobalAudioObject);
        }
    }

    /// <summary>
    /// Shifts the slider value up by 50, so a slider reading of -20 sends 30 to the RTPC.
    /// </summary>
    private float GetSliderValue(CenteredSlider slider)
    {
        return slider.Value + 50f;
    }

    private void ApplySetting(AudioRTPCList rtpc, float value, AkGameObj audioObject)
    {
        WwiseManager.SetRTPC(rtpc, value, null);
    }
}
