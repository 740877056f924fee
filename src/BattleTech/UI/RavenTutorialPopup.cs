/*
 * Tutorial popup whose Escape handler does nothing but report the key as handled.
 */
namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_BASE_ravenTutorialPopup")]
    public class RavenTutorialPopup : SimpleMultiSlideTutorialPopup
    {
        public override bool HandleEscapeKeypress()
        {
            return true;
        }
    }
}
