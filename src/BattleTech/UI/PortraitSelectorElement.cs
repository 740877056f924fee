/*
 * Represents one selectable portrait thumbnail in a list. Elements are taken from and returned to
 * the data manager's object pool under one prefab name. SetData records the settings and name,
 * then returns an enumerator that requests a small portrait and finishes once the render reports
 * success or failure. The data and portrait managers are static, so all elements share one lookup.
 */
using System.Collections;
using BattleTech.Data;
using BattleTech.Portraits;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class PortraitSelectorElement : MonoBehaviour
    {
        /// <summary>
        /// The same name is used to take an instance from the pool and to return it, so both calls
        /// must agree.
        /// </summary>
        private static string prefabName = "uixPrfPanl_portraitSelector-Element";

        public HBSDOTweenToggle selectorBtn;

        public PortraitSettings portraitSettings;

        public RawImage thumbnail;

        public PortraitRenderFunc RenderOnSelect;

        public UnityAction OnClick;

        public string portraitName;

        private static DataManager _dataManager;
        private static PortraitManager _portraitManager;

        private static DataManager dataManager
        {
            get
            {
                if (_dataManager == null)
                {
                    _dataManager = LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;
                }
                return _dataManager;
            }
        }

        private static PortraitManager portraitManager
        {
            get
            {
                // Unity's bool conversion also counts a destroyed manager as missing, which
                // triggers a fresh lookup.
                if (!(bool)_portraitManager)
                {
                    _portraitManager = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager.PortraitManager;
                }
                return _portraitManager;
            }
        }

        internal static PortraitSelectorElement Spawn()
        {
            GameObject gameObject = dataManager.PooledInstantiate(prefabName, BattleTechResourceType.UIModulePrefabs);
            if (!gameObject)
            {
                Debug.LogError("Could not instantiate selector prefab!");
            }
            return gameObject.GetComponent<PortraitSelectorElement>();
        }

        internal static void Pool(PortraitSelectorElement element)
        {
            dataManager.PoolGameObject(prefabName, element.gameObject);
        }

        public IEnumerator SetData(PortraitSettings portraitSettings)
        {
            this.portraitSettings = portraitSettings;
            portraitName = portraitSettings.Description.Name;
            // RenderThumbnail is an iterator, so no render request is made until the returned
            // enumerator is first advanced, for example by StartCoroutine. The two fields above
            // are set immediately.
            return RenderThumbnail();
        }

        public IEnumerator RenderThumbnail()
        {
            // Captured by both callbacks; the loop below yields one frame at a time until either
            // callback sets it.
            bool complete = false;
            portraitManager.GeneratePortraitTexture(portraitSettings, delegate(RenderedPortraitResult result)
            {
                complete = true;
                thumbnail.texture = result[PortraitManager.PortraitSizes.SMALL];
            }, delegate(string error)
            {
                // On error the thumbnail keeps whatever texture it already had.
                complete = true;
            }, PortraitManager.PortraitSizes.SMALL);
            while (!complete)
            {
                yield return null;
            }
        }

        public bool IsSelected
        {
            get
            {
                return selectorBtn.State == ButtonState.Selected;
            }
            set
            {
                // Deselecting puts the button back in the Enabled state, not Disabled.
                selectorBtn.SetState((value ? ButtonState.Selected : ButtonState.Enabled));
            }
        }
    }
}
