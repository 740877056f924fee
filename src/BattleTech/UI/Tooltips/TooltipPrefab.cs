/*
 * Places a tooltip window near the mouse and keeps it on screen. SetPosition first calls SetPivot,
 * which measures the viewport in screen pixels, records whether it would pass the top or right
 * edge, and moves the pivot to match; only then is the rect placed. Enable and Disable show and
 * hide the window through a CanvasGroup's alpha. Enable also fills in rectTran when it is
 * unassigned, so in that case it must run before positioning.
 */
using UnityEngine;

namespace BattleTech.UI.Tooltips
{
    public abstract class TooltipPrefab : MonoBehaviour
    {
        [SerializeField]
        protected RectTransform rectTran;
        [SerializeField]
        protected RectTransform bottomRectTran;
        [SerializeField]
        protected RectTransform viewportRect;

        protected float curTextHeight;

        protected const int PIVOTMAX = 1;
        protected const int PIVOTMIN = 0;
        protected const int ZERO = 0;

        protected bool tooHigh = false;
        protected bool tooWide = false;

        CanvasGroup cg;

        /// <summary>
        /// Horizontal screen-pixel offset from the mouse, used when only the top edge is exceeded.
        /// </summary>
        const float cushion = 25f;

        public abstract bool SetData(object data);

        public bool IsActive => this.gameObject.activeSelf;

        public virtual void Start() { }

        public virtual void SetPosition(Vector3 newPos, Camera UICam)
        {
            SetPivot(UICam);

            // When only the top edge is exceeded, the given position is replaced by the mouse
            // point moved right by cushion and converted into the tooltip canvas's local space.
            if (tooHigh && !tooWide)
            {
                Vector2 positionToSet = new Vector2();
                Vector3 mouseOverCushion = Input.mousePosition + new Vector3(cushion, 0f, 0f);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(TooltipManager.Instance.tooltipCanvasRT, mouseOverCushion, UICam, out positionToSet);
                newPos = positionToSet;
            }

            rectTran.localPosition = newPos;
        }

        public virtual void SetPivot(Camera refCam)
        {
            float height;
            float width;
            if (float.IsNaN(viewportRect.rect.height) || float.IsNaN(viewportRect.rect.width))
            {
                Debug.LogError($"Something went terribly wrong and the Tooltips Viewport Height is set to NaN: {viewportRect.rect}");
                Debug.LogError($"Issue occured using refCam named: {refCam.gameObject.name} and viewportNormal named: {viewportRect.gameObject.name}");
                Debug.LogError($"Attempting to use the Max Min values to fix: yMin{viewportRect.rect.yMin} yMax{viewportRect.rect.yMax} xMin{viewportRect.rect.xMin} xMax{viewportRect.rect.xMax}");
                height = viewportRect.rect.yMax - viewportRect.rect.yMin;
                width = viewportRect.rect.xMax - viewportRect.rect.xMin;
            }
            else
            {
                // Adds 30 units of padding and scales by the canvas, so the size is in screen
                // pixels like the mouse position.
                height = (viewportRect.rect.height + 30f) * TooltipManager.Instance.tooltipCanvas.scaleFactor;
                width = (viewportRect.rect.width + 30f) * TooltipManager.Instance.tooltipCanvas.scaleFactor;
            }

            Vector2 newPivot = Vector2.zero;

            //if this goes off the top of the screen
            tooHigh = (height + Input.mousePosition.y > refCam.pixelHeight);
            if (tooHigh)
            {
                float distanceOffTop = refCam.pixelHeight - Input.mousePosition.y;
                // Raises the pivot so the part above the mouse just reaches the top edge. Example:
                // screen 1080 high, mouse at 900, height 400: distanceOffTop is 180 and pivot y is
                // 1 - 0.45 = 0.55, leaving 180 pixels above the pivot.
                newPivot.y = 1 - distanceOffTop / height;
            }
            else
            {
                newPivot.y = 0;
            }

            //if this goes off the side of the screen flip it
            tooWide = (width + Input.mousePosition.x > refCam.pixelWidth);
            // A pivot on the right edge makes the tooltip extend to the left of its position.
            newPivot.x = tooWide ? PIVOTMAX : PIVOTMIN;

            rectTran.pivot = newPivot;
        }

        public void Enable()
        {
            if (cg == null)
            {
                // Needs a CanvasGroup on the same object; it is looked up once and then cached.
                cg = this.gameObject.GetComponent<CanvasGroup>();
            }
            cg.alpha = 1f;

            if (rectTran == null)
            {
                rectTran = this.GetComponent<RectTransform>();
            }
        }

        public void Display()
        {
        }

        public void Disable()
        {
            if (cg == null)
            {
                cg = this.gameObject.GetComponent<CanvasGroup>();
            }
            cg.alpha = 0f;
        }

        public void Hide()
        {
        }

        protected virtual void CalculateSize() { }
        /// <summary>
        /// Takes a corner index from 0 to 3 into GetWorldCorners. It converts that world point to
        /// screen space through the UI camera, then returns it as a local point in the tooltip
        /// canvas.
        /// </summary>
        protected virtual Vector2 CalculateCornerToScreenPoint(RectTransform rect, int corner)
        {
            RectTransform ancestorTransform = TooltipManager.Instance.tooltipCanvasRT;
            Camera UICam = TooltipManager.Instance.UICamera;
            Vector2 localPoint = new Vector2(0f, 0f);
            Vector3[] corners = new Vector3[4];

            rect.GetWorldCorners(corners);
            Vector2 originalScreenPoint = RectTransformUtility.WorldToScreenPoint(UICam, corners[corner]);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ancestorTransform, originalScreenPoint, UICam,
                out localPoint);
            return localPoint;
        }

        public virtual void ResizeViewport() { }
        
        public virtual void ForceRebuild() 
        {
            // Recalculates the layout now instead of on the next layout pass, so sizes read
            // afterwards are current.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rectTran);
        }
    }
}
