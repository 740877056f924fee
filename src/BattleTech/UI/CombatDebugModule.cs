/*
 * Registers a combat debug module named "DBGCombat" whose settings hooks and button-press handler
 * have empty bodies.
 */
using BattleTech.UI;
namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_DBG_combatModule")]
    public class CombatDebugModule : UIModule, IDebugModule
    {
        public string Name
        {
            get { return "DBGCombat"; }
        }

        public void InitSettings()
        {
        }

        public void CacheSettings()
        {
        }

        public void UncacheSettings()
        {
        }

        // Handlers
        public override void ReceiveButtonPress(string button)
        {
        }
    }
}
