/*
 * Empty UI module screen whose prefab is named by the attribute.
 */
namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfScrn_heraldryCreation")]
    public class SGCharacterCreationHeraldryScreen : UIModule {}
}
