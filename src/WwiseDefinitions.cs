/// <summary>
/// The sound banks WwiseManager keeps loaded: the persistent ones from start-up, the combat ones
/// while a battle runs. Names are AudioBankList member names.
/// </summary>
public static class WwiseDefinitions
{
    public static readonly string[] PERSISTENT_BANK_IDS =
    {
        nameof(AudioBankList.always_loaded),
        nameof(AudioBankList.music),
        nameof(AudioBankList.ui_generic),
        nameof(AudioBankList.ui_simgame),
        nameof(AudioBankList.ambiences),
    };

    public static readonly string[] COMBAT_BANK_IDS =
    {
        nameof(AudioBankList.mechs),
        nameof(AudioBankList.vehicles),
        nameof(AudioBankList.aircraft),
        nameof(AudioBankList.buildings_destruction),
        nameof(AudioBankList.ui_combat),
        nameof(AudioBankList.vo_computer),
        nameof(AudioBankList.vfx_explosions),
        nameof(AudioBankList.vfx_impacts),
        nameof(AudioBankList.weapons_ac),
        nameof(AudioBankList.weapons_lasers),
        nameof(AudioBankList.weapons_lrm),
        nameof(AudioBankList.weapons_machinegun),
        nameof(AudioBankList.weapons_ppc),
        nameof(AudioBankList.weapons_srm),
    };
}

/// <summary>
/// One sound bank held by WwiseManager, by name. The audio engine here keeps no bank data, so
/// loading and unloading only track the state.
/// </summary>
public class LoadedAudioBank
{
    public readonly string name;
    public readonly bool decodeBank;
    public readonly bool saveDecodedBank;

    public bool IsLoaded { get; private set; }

    public LoadedAudioBank(string name, bool decodeBank, bool saveDecodedBank)
    {
        this.name = name;
        this.decodeBank = decodeBank;
        this.saveDecodedBank = saveDecodedBank;
        IsLoaded = !string.IsNullOrEmpty(name);
    }

    public void UnloadBank()
    {
        IsLoaded = false;
    }
}
