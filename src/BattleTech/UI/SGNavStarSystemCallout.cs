/*
 * Positions and configures a map callout for one star system. Init binds it to a starmap renderer
 * and a system and clears its text and icons; setters then fill in the label, name, icon and
 * difficulty; and LateUpdate keeps it over the system's on-screen position each frame. Label and
 * name each toggle their own container object, so empty text hides that line entirely. SetIconMode
 * shows at most one of the three icon objects, and OnPooled drops the callout sprite so a reused
 * callout starts without one.
 */
using Localize;
using BattleTech.UI.TMProWrapper;
using UnityEngine.UI;
using UnityEngine;

namespace BattleTech.UI {
  [UIModule.PrefabNameAttr("uixPrfIndc_NAV_locationInfoCalloutV2-Element")]
  public class SGNavStarSystemCallout : UIModule {
    public enum IconMode {
      Alert,
      Argo,
      Icon,
      None
    };
    public StarmapRenderer MapRenderer { get; private set; }
    public StarmapSystemRenderer SystemRenderer { get; private set; }

    [SerializeField] LocalizableText LabelField;
    public string LabelText {
      get { return LabelField.text; }
      set {
        // Null or empty text deactivates LabelObject and any non-empty text reactivates it, so the
        // line's visibility always follows its text.
        LabelObject.SetActive(!string.IsNullOrEmpty(value));
        LabelField.SetText(value);
      }
    }
    [SerializeField] GameObject LabelObject;

    [SerializeField] LocalizableText NameField;
    public string NameText {
      get { return NameField.text; }
      set {
        // Same rule as LabelText, applied to NameObject.
        NameObject.SetActive(!string.IsNullOrEmpty(value));
        NameField.SetText(value);
      }
    }
    [SerializeField] GameObject NameObject;

    [SerializeField] public GameObject ArgoIcon; // display the argo icon
    [SerializeField] public GameObject AlertIcon; // display the argo alert icon
    [SerializeField] public GameObject CalloutIcon; // display the callout icon
    [SerializeField] private Image CalloutImage; // the image of the callout icon

    [Header("=== DIFFICULTY DISPLAY ===")]
    [SerializeField] public GameObject DifficultyDisplayObject;
    [SerializeField] private SGDifficultyIndicatorWidget DifficultyDisplay; // display the contract difficulty

    protected StarSystem System;

    bool ClampToContainer = false;
    private Rect ClampBufferRect = Rect.MinMaxRect(-20f, 10f, 20f, 50f);

    private IconMode CurrentMode = IconMode.None;

    public void Init(StarmapRenderer mapRenderer, StarSystem system) {
      MapRenderer = mapRenderer;
      this.System = system;
      // The renderer is looked up by the system's ID, and LateUpdate skips positioning while it is
      // null.
      SystemRenderer = MapRenderer.GetSystemRenderer(system.ID);
      // Passing null through both setters hides both text lines until a caller sets them.
      LabelText = null;
      NameText = null;
      SetIconMode(IconMode.None);
    }

    /// <summary>
    /// Alert, Argo and Icon each activate only their own object and deactivate the other two, while
    /// None deactivates all three.
    /// </summary>
    public void SetIconMode(IconMode mode, Sprite icon = null) {
      CurrentMode = mode;
      switch (CurrentMode) {
        case IconMode.Alert:
          AlertIcon.SetActive(true);
          ArgoIcon.SetActive(false);
          CalloutIcon.SetActive(false);
          break;
        case IconMode.Argo:
          AlertIcon.SetActive(false);
          ArgoIcon.SetActive(true);
          CalloutIcon.SetActive(false);
          break;
        case IconMode.Icon:
          // A null icon leaves the previously assigned sprite in place, so Icon mode can be
          // re-entered without passing the sprite again.
          if (icon != null) {
            CalloutImage.sprite = icon;
          }
          AlertIcon.SetActive(false);
          ArgoIcon.SetActive(false);
          CalloutIcon.SetActive(true);
          break;
        case IconMode.None: 
          AlertIcon.SetActive(false);
          ArgoIcon.SetActive(false);
          CalloutIcon.SetActive(false);
          break;
      }
    }

    public void ShowDifficultyWidget(bool active) {
      this.DifficultyDisplayObject.SetActive(active);
    }

    public void SetDifficulty(int difficulty) {
      this.DifficultyDisplay.SetDifficulty(difficulty);
    }
    
    /// <summary>
    /// Runs after every Update call in the frame, so the callout follows map or camera changes made
    /// earlier in that frame.
    /// </summary>
    protected override void LateUpdate() {
      base.LateUpdate();
      if (SystemRenderer != null) {
        // The map renderer turns the system's normalized position into a screen point. The next
        // call converts that point into the parent RectTransform's local space through the UI
        // camera, because the callout is placed by localPosition relative to its parent.
        Vector3 screenPos = MapRenderer.NormalizeToScreenPoint(SystemRenderer.system.NormalizedPosition);
        Vector2 localPos;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, screenPos, ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UICamera, out localPos);

        if (this.ClampToContainer) {
          Rect parentRect = (this.transform.parent as RectTransform).rect;
          localPos.x = Mathf.Clamp(localPos.x, parentRect.xMin - this.ClampBufferRect.xMin, parentRect.xMax - this.ClampBufferRect.xMax);
          localPos.y = Mathf.Clamp(localPos.y, parentRect.yMin - this.ClampBufferRect.yMin, parentRect.yMax - this.ClampBufferRect.yMax);
        }

        transform.localPosition = localPos;
      }
    }

    public override void OnPooled() {
      base.OnPooled();
      // Cleared on return to the pool so a callout reused for another system does not show the old
      // sprite until SetIconMode supplies a new one.
      this.CalloutImage.sprite = null;
    }
  }
}
