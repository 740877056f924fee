// The calls that a prefab's parts make on its screens (a button's click, a tween's end), as a prefab holds them, and the
// buttons that the game's code clicks itself (Enter, through UIModule.ClickButtonIfVisible) joined so to their screens.
using System;
using System.Collections.Generic;
using System.Reflection;
using BattleTech.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// Each button that a screen's code clicks itself, joined to what the screen does for it, the name that its
        /// ReceiveButtonPress reads for it (through GenerateButtonEvent), in every registered prefab that lays the screen
        /// out. The screens that UIManager would build without a prefab are registered in that same plainest form, so that
        /// their copies are joined too.
        /// </summary>
        static void JoinButtons(Transform assets)
        {
            foreach (var screen in new[] { typeof(SkirmishSettings_Beta), typeof(AAR_ContractResults_Screen), typeof(PagedModal) })
                DeepPrefab(UIModule.GetPrefabName(screen), screen, assets, 2);
            var prefabs = Resources.LoadAll<GameObject>("");
            foreach (var (screen, button, name) in new[]
            {
                (typeof(SkirmishSettings_Beta), "playButton", "Play"),
                (typeof(AAR_ContractResults_Screen), "AcceptButton", "Continue"),
                (typeof(AAR_UnitsResult_Screen), "AcceptButton", "Continue"),
                (typeof(AAR_SkirmishResult_Screen), "AcceptButton", "Continue"),
                (typeof(AAR_SalvageScreen), "CompleteButton", "Continue"),
                (typeof(AAR_SalvageChosen), "confirmButton", "ConfirmSalvage"),
                (typeof(SGDialogWidget), "DialogueContinueButton", "ContinueDialog"),
                (typeof(SGFlashpointEndScreen), "AcceptButton", "Continue"),
                (typeof(SG_Shop_Screen), "BuyButton", "Capitalism"),
                (typeof(SGTimePlayPause), "LaunchContractButton", "LaunchContract"),
                (typeof(PagedModal), "BtnNext", "Next"),
            })
                foreach (var prefab in prefabs)
                    foreach (var module in prefab.GetComponentsInChildren(screen, true))
                    {
                        // The button, or the object that holds it (the time control's Launch Contract).
                        var part = Get<object>(module, button);
                        PrefabCalls.Join((part as GameObject ?? ((Component)part).gameObject).GetComponentInChildren<ZENVORIAButtonBase>(true), module, "GenerateButtonEvent", name);
                    }
        }
    }

    /// <summary>
    /// The calls that a prefab holds for a part of its own: a button's click (OnClicked), a tween's end (onComplete) or an
    /// input field's change (onValueChanged) calls a public method of a screen, with its argument where it takes one.
    /// Listeners that code adds are not copied with a prefab, so each copy joins its own as its part wakes.
    /// </summary>
    public class PrefabCalls : MonoBehaviour
    {
        [Serializable]
        public class Call
        {
            public Component part, target;
            public string method;
            public object argument;
        }

        public List<Call> calls = new List<Call>();

        public static void Join(Component part, Component target, string method, object argument = null) =>
            (part.GetComponent<PrefabCalls>() ?? part.gameObject.AddComponent<PrefabCalls>()).calls.Add(new Call { part = part, target = target, method = method, argument = argument });

        void Awake()
        {
            foreach (var call in calls)
            {
                var action = call.argument == null ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), call.target, call.method)
                    : (UnityAction)typeof(PrefabCalls).GetMethod(nameof(With), BindingFlags.NonPublic | BindingFlags.Static)
                        .MakeGenericMethod(call.argument.GetType()).Invoke(null, new[] { call.target, call.method, call.argument });
                if (call.part is BattleTech.UI.TMProWrapper.ZENVORIA_InputField field) field.onValueChanged.AddListener(text => action());
                else (call.part is ZENVORIAButtonBase button ? button.OnClicked : ((DG.Tweening.DOTweenAnimation)call.part).onComplete).AddListener(action);
            }
        }

        static UnityAction With<T>(Component target, string method, T argument)
        {
            var call = (UnityAction<T>)Delegate.CreateDelegate(typeof(UnityAction<T>), target, method);
            return () => call(argument);
        }
    }
}
