/*
 * Test panel that, when added to the hierarchy, logs the size delta, rect size and layout
 * preferred size of its three serialized images. Each line is tagged with the image's label, and
 * each image's group ends with a 200-dash separator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfTest_rectSizePanel")]
    public class RectSizeTests : UIModule 
    {
        [SerializeField]
        private Image Image1A;

        [SerializeField]
        private Image Image1B;

        [SerializeField]
        private Image Image2A;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            // The three labels are distinct, so Add does not throw on a duplicate key.
            Dictionary<string, Image> imageDict = new Dictionary<string, Image>();
            imageDict.Add("Image 1A", Image1A);
            imageDict.Add("Image 1B", Image1B);
            imageDict.Add("Image 2A", Image2A);

            foreach (KeyValuePair<string, Image> kvp in imageDict)
            {
                RectTransform rectTransform = kvp.Value.GetComponent<RectTransform>();

                Debug.Log($"[{kvp.Key}] Size Delta X: {rectTransform.sizeDelta.x}, Size Delta Y: {rectTransform.sizeDelta.y}");
                Debug.Log($"[{kvp.Key}] Rect Height: {rectTransform.rect.height}, Rect Width: {rectTransform.rect.width}");
                // Preferred sizes come from LayoutUtility and can differ from the rect size when
                // layout components set them.
                Debug.Log($"[{kvp.Key}] Preferred Height: {LayoutUtility.GetPreferredHeight(rectTransform)}, Preferred Width: {LayoutUtility.GetPreferredWidth(rectTransform)}");
                Debug.Log(new string('-', 200));
            }
        }
    }
}
