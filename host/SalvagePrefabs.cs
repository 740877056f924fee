using System.Linq;
using BattleTech;
using BattleTech.UI;

namespace Host
{
    public static partial class MainScene
    {
        // The salvage screen's chosen box: a placeholder slot for each priority pick that a contract can give, under its representation,
        // and its confirm button in the holding area that its code shows until the salvage is confirmed.
        static void SalvageSlots(UnityEngine.GameObject screen)
        {
            var chosen = screen.GetComponentInChildren<AAR_SalvageChosen>(true);
            Set(chosen, "tempHoldingGridSpaces", Enumerable.Range(0, Contract.MAX_PRIORITY_SALVAGE_COUNT).Select(i => SceneChild(UIManager.PartsParent(chosen).gameObject, "slot" + i)).ToList());
            Get<UnityEngine.Component>(chosen, "confirmButton").transform.SetParent(Get<UnityEngine.GameObject>(chosen, "ConfirmButtonHoldingArea").transform, false);
        }
    }
}
