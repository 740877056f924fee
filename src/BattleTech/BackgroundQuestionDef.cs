/*
 * Describes one background question, with its images, music and an option tag that selects which
 * background definitions answer it, all loaded from JSON. GatherDependencies stores the data
 * manager and requests each distinct image. When an option tag is set, it also requests every
 * background definition. DependenciesLoaded checks that the same things are ready.
 * GetBackgroundImage and GetWideBackgroundImage keep a callback and start a sprite load whose
 * completion handler passes the sprite on. GetOptions filters the loaded background definitions by
 * the tag.
 */
using BattleTech.Data;
using BattleTech;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using fastJSON;

namespace BattleTech
{
    public class BackgroundQuestionDef : IJsonTemplated, ISaveable, DataManager.ILoadDependencies
    {
        public BaseDescriptionDef Description;
        public string backgroundImage;
        public string backgroundImageWide;
        public string backgroundOptionTag;
        public string questionMusic;
        public int UIOrdering;

        [JsonIgnore]
        private DataManager dataManager;


        private static MessageCenter MessageCenter => UnityGameInstance.Instance.Game.MessageCenter;

        #region DataManager
        public DataManager DataManager
        {
            get
            {
                return this.dataManager;
            }
            set
            {
                this.dataManager = value;
            }
        }

        /// <summary>
        /// One stored callback per image kind. A second request made before the first load finishes
        /// replaces it, so both results go to the newer callback.
        /// </summary>
        private Action<Sprite> cbBackgroundImageResult;
        private Action<Sprite> cbBackgroundImageWideResult;

        internal void GetBackgroundImage(Action<Sprite> getResult)
        {
            this.cbBackgroundImageResult = getResult;
            LoadImage(this.backgroundImage, this.OnBackgroundImageLoaded);
        }

        internal void GetWideBackgroundImage(Action<Sprite> getResult)
        {
            this.cbBackgroundImageWideResult = getResult;
            LoadImage(this.backgroundImageWide, this.OnBackgroundImageWideLoaded);
        }

        private void OnBackgroundImageLoaded(string id, Sprite image)
        {
            cbBackgroundImageResult?.Invoke(image);
        }

        private void OnBackgroundImageWideLoaded(string id, Sprite image)
        {
            cbBackgroundImageWideResult?.Invoke(image);
        }

        /// <summary>
        /// Builds a fresh load request on the current DataManager for one sprite and processes it
        /// straight away. The DataManager must be set first, either through the setter or through
        /// GatherDependencies.
        /// </summary>
        private void LoadImage(string id, Action<string, Sprite> onBackgroundImageLoaded)
        {
            // Get sprite from ID
            LoadRequest req = this.DataManager.CreateLoadRequest(null, false);
            req.AddLoadRequest<Sprite>(BattleTechResourceType.Sprite, id, onBackgroundImageLoaded, false);
            req.ProcessRequests(10u);
        }

        /// <summary>
        /// Matches by substring on the definition key, not by exact id. A tag of "q1" picks every
        /// key containing "q1" anywhere. An empty tag yields an empty list, and results follow the
        /// dictionary's enumeration order.
        /// </summary>
        internal IEnumerable<BackgroundDef> GetOptions()
        {
            List<BackgroundDef> result = new List<BackgroundDef>();
            if (!string.IsNullOrEmpty(backgroundOptionTag))
            {
                foreach (KeyValuePair<string, BackgroundDef> bgk in this.dataManager.BackgroundDefs)
                {
                    if (bgk.Key.Contains(backgroundOptionTag))
                    {
                        result.Add(bgk.Value);
                    }
                }
            }
            return result;
        }

        public bool DependenciesLoaded(uint loadWeight)
        {
            if (!string.IsNullOrEmpty(this.backgroundImage) && !this.dataManager.SpriteCache.Contains(this.backgroundImage))
            {
                return false;
            }
            // The wide image is checked only when it names a different sprite, since an identical
            // id was already covered by the check above.
            if (!string.IsNullOrEmpty(this.backgroundImageWide) && this.backgroundImageWide != this.backgroundImage && !this.dataManager.SpriteCache.Contains(this.backgroundImageWide))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(this.backgroundOptionTag) && this.dataManager.BackgroundDefs == null)
            {
                return false;
            }
            return true;
        }

        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            this.dataManager = dataManager;
            if (!string.IsNullOrEmpty(this.backgroundImage))
            {
                dependencyLoad.RequestResource(BattleTechResourceType.Sprite, this.backgroundImage);
            }
            if (!string.IsNullOrEmpty(this.backgroundImageWide) && this.backgroundImage != this.backgroundImageWide)
            {
                dependencyLoad.RequestResource(BattleTechResourceType.Sprite, this.backgroundImageWide);
            }
            if (!string.IsNullOrEmpty(this.backgroundOptionTag))
            {
                // Options are found by scanning all background definitions, so every one of them
                // must be loaded, not just some.
                dependencyLoad.RequestAllResourcesOfType(BattleTechResourceType.BackgroundDef);
            }
        }
        #endregion

        #region ISaveable
        public int Size()
        {
            throw new System.NotImplementedException();
        }

        public bool ShouldSave()
        {
            throw new System.NotImplementedException();
        }

        public void Save(SerializationStream stream)
        {
            throw new System.NotImplementedException();
        }

        public void Load(SerializationStream stream)
        {
            throw new System.NotImplementedException();
        }

        public void LoadComplete()
        {
            throw new System.NotImplementedException();
        }
        #endregion

        #region Internal_Functions
        public void FromJSON(string json) {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate() 
        {
            return JSONSerializationUtility.ToJSON(new BackgroundQuestionDef());
        }

        public string ToJSON() 
        {
            return JSONSerializationUtility.ToJSON(this);
        }
        #endregion
    }
}
