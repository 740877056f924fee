/*
 * Binds the multiplayer account status prefab to a UIModule with no added behaviour.
 */
namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_MP_accountStatus")]
    public class AccountStatusPanel : UIModule
    {
	}
}
