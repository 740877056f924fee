/*
 * Holds a selectable background option read from JSON: a description, event results, ordering and
 * text fields. It loads its icon sprite through the data manager's dependency system.
 * GatherDependencies keeps the data manager and requests the icon sprite named by the
 * description's Icon. DependenciesLoaded then reports ready when there is no icon id or the sprite
 * cache holds it. GetLogoSprite reads the same id from the cache of whichever data manager it is
 * given.
 */
using BattleTech.Data;
using ZENVORIA.Util;
using BattleTech;
using UnityEngine;
using fastJSON;

namespace BattleTech
{
    public class BackgroundDef : IJsonTemplated, ISaveable, DataManager.ILoadDependencies
    {
        public DescriptionDef Description;
        public SimGameEventResult Results;
        public int BackgroundSection;
        public int UIOrdering;
        public string OptionName;
        public string OptionDescription;
        public string Intro;
        public string OptionMusicTrigger;
        public string BioDescription;

        [JsonIgnore]
        private DataManager dataManager;


        public void FromJSON(string json) {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// The template is a freshly constructed instance serialized, so it shows every field at
        /// its default value.
        /// </summary>
        public string GenerateJSONTemplate() 
        {
            return JSONSerializationUtility.ToJSON(new BackgroundDef());
        }

        public string ToJSON() 
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        #region UI
        /// <summary>
        /// The icon id doubles as the key for both the load request and the sprite cache lookup.
        /// </summary>
        private string TxtrId => this.Description.Icon;

        // Needs a DataManager reference to get the sprites out of the cache.
        public Sprite GetLogoSprite(DataManager dataManager)
        {
            return dataManager.SpriteCache.GetSprite(this.TxtrId);
        }
        #endregion

        #region ISaveable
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
        /// An empty icon id counts as loaded at once. Otherwise it reads the stored data manager,
        /// so GatherDependencies or the setter must have run first.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight)
        {
            if (string.IsNullOrEmpty(this.TxtrId))
            {
                return true;
            }
            return this.dataManager.SpriteCache.Contains(this.TxtrId);
        }

        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            this.dataManager = dataManager;
            dependencyLoad.RequestResource(BattleTechResourceType.Sprite, TxtrId);
        }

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
    }
}
