/*
 * Shows a short on-screen toast after a successful save by playing DOTween animations found on the
 * same object. Once added to the hierarchy it subscribes to save-complete messages, and the static
 * handler fetches or creates the toast through UIManager and plays its enable animation. Create
 * keeps one static instance, which is cleared when a combat game is destroyed. Init must run
 * before any state method, because it is what finds the four animations.
 */
using DG.Tweening;
using BattleTech.Save.SaveGameStructure.Messages;
using UnityEngine;

namespace BattleTech.UI {
  [UIModule.PrefabNameAttr("uixPrfIndc_SIM_saveToast")]
  public class SGSaveToast : UIModule {

    private DOTweenAnimation enableTween;
    private DOTweenAnimation disableTween;
    private DOTweenAnimation hideTween;
    private DOTweenAnimation invisibleTween;

    public override void OnAddedToHierarchy() {
      base.OnAddedToHierarchy();
      dem.AddSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, OnSaveCompleted);
    }

    public static void OnSaveCompleted(MessageCenterMessage message) {
      // Failed saves show nothing.
      if (!((StructureSaveComplete)message).Success) {
        return;
      }

      if ((bool)ZENVORIA.LazySingletonBehavior<UIManager>.Instance) {
        SGSaveToast toast = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGSaveToast>();
        if ((bool)toast) {
          toast.Enable();
        }
      }
    }

    private static SGSaveToast _instance;

    public static SGSaveToast Create() {
      if (_instance == null) {
        _instance = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGSaveToast>();
        _instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);

        // The handler removes itself and clears the cached instance, so the next Create fetches or
        // builds a fresh toast.
        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.dataManager.MessageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatDestroyed);
      }

      return _instance;
    }

    private static void OnCombatDestroyed(MessageCenterMessage message) {
      ZENVORIA.LazySingletonBehavior<UIManager>.Instance.dataManager.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatDestroyed);
      SGSaveToast._instance = null;
    }

    public override void Init() {
      base.Init();

      foreach (DOTweenAnimation tweener in this.GetComponents<DOTweenAnimation>()) {
        // Animations are matched by their id string; any other id is ignored and leaves its slot
        // unset.
        if (tweener.id == "Enabled") enableTween = tweener;
        else if (tweener.id == "Disabled") disableTween = tweener;
        else if (tweener.id == "Unavailable") hideTween = tweener;
        else if (tweener.id == "Invisible") invisibleTween = tweener;
      }

      Invisible();
    }

    public void Invisible() {
      Debug.Log("Invisible save toast " + Time.time);
      Tween(invisibleTween);
    }

    public void Enable() {
      Debug.Log("Enable save toast " + Time.time);
      Tween(enableTween);
    }

    public void Disable() {
      Debug.Log("Disable save toast" + Time.time);
      Tween(disableTween);
    }

    public void Hide() {
      Debug.Log("Hide save toast" + Time.time);
      Tween(hideTween);
    }

    private void Tween(DOTweenAnimation tweener) {
      // The tween is rebuilt on every call before it plays, so each state change starts its
      // animation afresh.
      tweener.CreateTween();
      tweener.tween.Play();
    }
  }
}
