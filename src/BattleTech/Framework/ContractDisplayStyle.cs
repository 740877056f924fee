/*
 * Lists contract display styles; INVALID_UNSET is 0, so a default value reads as unset.
 */
namespace BattleTech.Framework {
    public enum ContractDisplayStyle {
        INVALID_UNSET,
        BaseCampaignNormal,
        BaseCampaignStory,
        BaseCampaignRestoration,
        BaseFlashpoint,
        HeavyMetalFlashpointCampaign
    }
}
