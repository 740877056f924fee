/*
 * Holds the state shared by actor definitions: a version number and description written to the
 * binary save stream, a GUID, spawn tag requirements and an optional earliest appearance date.
 * PilotableActorDef extends Size, Save and Load and calls these base versions first, so the
 * version and description lead the stream.
 */
using BattleTech.Data;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using fastJSON;
using System;

namespace BattleTech
{
    [SerializableContract("ActorDef")]
    public abstract class ActorDef : ISaveable, IGuid
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Version;

        [JsonIgnore]
        protected DataManager dataManager;

        [JsonIgnore]
        public DataManager DataManager
        {
            get { return dataManager; }
            set { dataManager = value; }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public DescriptionDef Description { get; protected set; }

        /// <summary>
        /// Counts one INT for Version plus the description's own size, which are the two things
        /// Save writes.
        /// </summary>
        public virtual int Size()
        {
            int size = 0;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            return size + this.Description.Size();
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        public virtual void Save(SerializationStream stream)
        {
            stream.PutInt(this.Version);
            this.Description.Save(stream);
        }

        /// <summary>
        /// Reads Version and then Description in Save's order. It creates a fresh DescriptionDef
        /// first, because no constructor here assigns one.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.Version = stream.GetInt();
            this.Description = new DescriptionDef();
            this.Description.Load(stream);
        }

        public virtual void LoadComplete()
        {
        }

        [SerializableMember(SerializationTarget.SaveGame), JsonIgnore]
        public string GUID { get; protected set; }

        protected ActorDef()
        {

        }

        protected TagSet requiredToSpawnCompanyTags = new TagSet();
        /// <summary>
        /// The setter stores a new TagSet built from the given value, not the caller's instance.
        /// </summary>
        public TagSet RequiredToSpawnCompanyTags { get { return this.requiredToSpawnCompanyTags; } protected set { this.requiredToSpawnCompanyTags = new TagSet(value); } }
        
        /// <summary>
        /// DateTime.MinValue is the stored marker for no restriction. MinAppearanceDate maps it to
        /// null and back: setting null stores MinValue, and setting DateTime.MinValue itself also
        /// reads back as null.
        /// </summary>
        private DateTime minAppearanceDate = DateTime.MinValue;

        /// <summary>
        /// Null means no restriction. If set, represents the earliest date on which this may appear.
        /// </summary>
        public DateTime? MinAppearanceDate { get { return (this.minAppearanceDate == DateTime.MinValue) ? null : new DateTime?(this.minAppearanceDate); } protected set { if (value.HasValue) { this.minAppearanceDate = value.Value; } else { this.minAppearanceDate = DateTime.MinValue; } } }



        /// <summary>
        /// GUID has a protected setter and is ignored by JSON, so outside code assigns it through
        /// this method.
        /// </summary>
        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }
    }
}
