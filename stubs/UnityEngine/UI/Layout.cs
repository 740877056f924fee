// Stand-in for the engine's UnityEngine.UI layout and canvas components (layout groups, LayoutElement, LayoutUtility, LayoutRebuilder, CanvasScaler, GraphicRaycaster): settings kept, no layout pass runs.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Marker for components that give layout sizes.</summary>
    public interface ILayoutElement { }

    /// <summary>Size overrides for layout; -1 means "not set", as the values left unset read.</summary>
    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
    }

    public abstract class LayoutGroup : UIBehaviour, ILayoutElement
    {
        public float preferredWidth { get; protected set; }
        public virtual void CalculateLayoutInputHorizontal() { }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }

        /// <summary>Preferred width of the active children laid out in one row.</summary>
        public override void CalculateLayoutInputHorizontal()
        {
            int n = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) n++;
            preferredWidth = n == 0 ? 0f : n * cellSize.x + (n - 1) * spacing.x;
        }
    }

    /// <summary>Reads the sizes given by a LayoutElement on the object (0 when there is none).</summary>
    public static class LayoutUtility
    {
        static LayoutElement Element(RectTransform rect)
        {
            var e = rect == null ? null : rect.GetComponent<LayoutElement>();
            return e != null && e.enabled && !e.ignoreLayout ? e : null;
        }

        public static float GetMinWidth(RectTransform rect) { var e = Element(rect); return e == null ? 0f : Mathf.Max(0f, e.minWidth); }
        public static float GetMinHeight(RectTransform rect) { var e = Element(rect); return e == null ? 0f : Mathf.Max(0f, e.minHeight); }
        public static float GetPreferredWidth(RectTransform rect) { var e = Element(rect); return Mathf.Max(GetMinWidth(rect), e == null ? 0f : e.preferredWidth); }
        public static float GetPreferredHeight(RectTransform rect) { var e = Element(rect); return Mathf.Max(GetMinHeight(rect), e == null ? 0f : e.preferredHeight); }
    }

    /// <summary>No layout pass runs here, so rebuilding does nothing.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public class CanvasScaler : UIBehaviour { }

    /// <summary>Nothing is drawn, so a raycast against the UI hits nothing.</summary>
    public class GraphicRaycaster : UIBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
}
