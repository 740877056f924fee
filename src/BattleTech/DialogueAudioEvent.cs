/*
 * Holds a static table from dialogue audio event values to sound-bank entries, and a Play helper
 * that starts one dialogue line's audio. The table is built once by the static field initializer,
 * before the class is first used. Play does not read the table. It takes the audio event def id
 * from the combat's encounter layer and the entry text from the message, and hands both to
 * AudioEventManager unless either one equals the literal string "NONE".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech;

/// <summary>
/// Plain data bundle pairing a per-mission line enum type with the mission switch value and audio
/// bank list that go with it.
/// </summary>
public class SoundBankEntry
{
    public Type soundBankEnum;

    public AudioSwitch_dialog_missions dialogMissionSwitch;

    public AudioBankList audioBankList;

    /// <summary>
    /// Enum.Parse is case-sensitive here and throws when enumText matches no member name of T.
    /// </summary>
    public T ParseEnum<T>(string enumText)
    {
        return (T)Enum.Parse(typeof(T), enumText);
    }
}
public static class DialogueAudioEvent
{
    /// <summary>
    /// Static initializer, so the dictionary exists before any member of DialogueAudioEvent is
    /// first touched.
    /// </summary>
    public static Dictionary<DialogueAudioEventEnum, SoundBankEntry> AudioSwitchEnum = GetAudioSwitchEnum();

    private static Dictionary<DialogueAudioEventEnum, SoundBankEntry> GetAudioSwitchEnum()
    {
        // NONE maps to a null entry, so looking it up returns null instead of throwing
        // KeyNotFoundException. Each other key is paired with the same-numbered mission switch and
        // dialog bank.
        return new Dictionary<DialogueAudioEventEnum, SoundBankEntry>
        {
            [DialogueAudioEventEnum.NONE] = null,
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m010] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m010), AudioSwitch_dialog_missions.m010, AudioBankList.dialog_m010),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m020] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m020), AudioSwitch_dialog_missions.m020, AudioBankList.dialog_m020),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m030] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m030), AudioSwitch_dialog_missions.m030, AudioBankList.dialog_m030),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m040] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m040), AudioSwitch_dialog_missions.m040, AudioBankList.dialog_m040),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m050] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m050), AudioSwitch_dialog_missions.m050, AudioBankList.dialog_m050),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m060] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m060), AudioSwitch_dialog_missions.m060, AudioBankList.dialog_m060),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m070] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m070), AudioSwitch_dialog_missions.m070, AudioBankList.dialog_m070),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m080] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m080), AudioSwitch_dialog_missions.m080, AudioBankList.dialog_m080),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m090] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m090), AudioSwitch_dialog_missions.m090, AudioBankList.dialog_m090),
            [DialogueAudioEventEnum.AudioSwitch_dialog_lines_m100] = CreateSoundBankEntry(typeof(AudioSwitch_dialog_lines_m100), AudioSwitch_dialog_missions.m100, AudioBankList.dialog_m100)
        };
    }

    private static SoundBankEntry CreateSoundBankEntry(Type soundBankEnum, AudioSwitch_dialog_missions dialogMissionSwitch, AudioBankList audioBankList)
    {
        return new SoundBankEntry
        {
            soundBankEnum = soundBankEnum,
            dialogMissionSwitch = dialogMissionSwitch,
            audioBankList = audioBankList
        };
    }

    public static void Play(CombatGameState combat, DialogueContent msg, AkCallbackManager.EventCallback audioEventCallback = null)
    {
        // Expects the item registry to hold an EncounterLayerData under the Layer tag. The audio
        // event def id comes from that layer, not from the message.
        EncounterLayerData objectOfType = combat.ItemRegistry.GetObjectOfType<EncounterLayerData>(TaggedObjectType.Layer);
        // Both checks are ordinal string comparisons against "NONE", so a layer or line marked
        // "NONE" plays no audio and the callback is never invoked.
        if (objectOfType.audioEventDefId != "NONE" && msg.audioEventEntryText != "NONE")
        {
            AudioEventManager.PlayAudioEvent(objectOfType.audioEventDefId, msg.audioEventEntryText, null, audioEventCallback);
        }
    }
}
