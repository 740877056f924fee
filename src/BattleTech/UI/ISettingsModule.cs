/*
 * Settings module whose values can be reverted, saved, defaulted, initialised and cached; Pool
 * takes a resort flag that defaults to true.
 */
namespace BattleTech.UI
{
    public interface ISettingsModule
    {
        string Name { get; }

        bool Visible { get; set; }

        void RevertSettings();

        void SaveSettings();

        void DefaultSettings();

        void InitSettings();

        void CacheSettings();

        void UncacheSettings();

        void CachePosition();

        void UncachePosition();

        bool HasUnsavedChanges();

        void Pool(bool resort = true);
    }
}
