/*
 * Declares the hooks a framework save object gets: init with combat state, before saving, before
 * loading, and on encounter resume.
 */
using BattleTech.Data;

namespace BattleTech.Framework.Save {
    public interface IFrameworkSave {
        void AlwaysInit(CombatGameState combatGameState);
        void BeforeSave();
        void WillLoadFromSave();
        void EncounterResume(LoadRequest loadRequest);
    }
}
