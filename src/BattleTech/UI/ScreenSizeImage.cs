/*
 * Full-screen image panel whose sprite and colour reference are set from outside; the colour goes
 * through the UIColorRefTracker on the image's GameObject rather than straight to the Image.
 */
using UnityEngine;
using UnityEngine.UI;
using ZENVORIA;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_Screensize_Image")]
    public class ScreenSizeImage : UIModule
    {
        [SerializeField]
        private Image theImage;
        
        public override void Init()
        {
            base.Init();
        }

        public void SetImage(Sprite sprite)
        {
            theImage.sprite = sprite;
        }

        public void SetColor(UIColorRef colorRef)
        {
            theImage.GetComponent<UIColorRefTracker>().colorRef = colorRef;
        }
    }
}
