/*
 * A scroll rect whose drag handlers do nothing, so pointer drags never scroll its content.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class NoDragScrollRect : ScrollRect
    {
        public override void OnBeginDrag(PointerEventData eventData) { }
        public override void OnDrag(PointerEventData eventData) { }
        public override void OnEndDrag(PointerEventData eventData) { }
    }
}
