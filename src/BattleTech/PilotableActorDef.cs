/*
 * Adds chassis, battle value, paint and heraldry references to the actor definition, keeping IDs
 * and resolving the heraldry object through the DataManager. Setting ChassisID calls the
 * subclass's RefreshChassis, and setting HeraldryID calls RefreshHeraldry, so the resolved data
 * follow the IDs. The binary stream adds only the chassis ID after the base fields. InitFromSave
 * then attaches a DataManager and resolves heraldry again.
 */
using fastJSON;
using ZENVORIA.Util;
using BattleTech.Data;
using BattleTech.Save.Test;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("PilotableActorDef")]
    public abstract class PilotableActorDef : ActorDef
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        protected string chassisID;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected int battleValue;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected string paintTextureID;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected string heraldryID;

        /// <summary>
        /// Resolved from heraldryID and kept out of JSON.
        /// </summary>
        [JsonIgnore]
        protected HeraldryDef heraldryDef;

        protected bool InitializedFromSave;

        public string ChassisID
        {
            get { return this.chassisID;  }

            // Every assignment, including the one in Load, runs RefreshChassis.
            protected set {
                this.chassisID = value;
                this.RefreshChassis();
            }
        }

        public int BattleValue
        {
            get { return this.battleValue;  }
        }

        public string PaintTextureID
        {
            get { return this.paintTextureID;  }
            set {
                this.paintTextureID = value;
            }
        }

        public string HeraldryID
        {
            get { return this.heraldryID;  }
            protected set
            {
                this.heraldryID = value;
                this.RefreshHeraldry();
            }
        }

        [JsonIgnore]
        public HeraldryDef HeraldryDef
        {
            get { return this.heraldryDef;  }
            protected set {this.heraldryDef = value;}
        }
        
        protected abstract void RefreshChassis();

        /// <summary>
        /// Leaves HeraldryDef unchanged when there is no DataManager, the ID is empty or no
        /// heraldry with that ID exists. It never clears an earlier value.
        /// </summary>
        protected virtual void RefreshHeraldry()
        {
            if (this.dataManager != null)
            {
                if (!string.IsNullOrEmpty(HeraldryID) && this.dataManager.Heraldries.Exists(HeraldryID))
                {
                    this.HeraldryDef = this.dataManager.Heraldries.Get(HeraldryID);
                }
            }
        }

        /// <summary>
        /// Null or empty IDs are ignored, keeping the current texture.
        /// </summary>
        public void UpdatePaintTextureId(string textureId)
        {
            if (!string.IsNullOrEmpty(textureId))
                this.PaintTextureID = textureId;
        }

        /// <summary>
        /// Adds the chassis ID string to the base size, since that is the one field Save appends.
        /// </summary>
        public override int Size()
        {
            int size = base.Size();
            size = size + ZENVORIA.Util.Serialization.StorageSpaceString(this.chassisID);
            return size;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(this.chassisID);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Goes through the ChassisID property, so RefreshChassis runs with whatever
            // DataManager is attached at this point.
            this.ChassisID = stream.GetString();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        /// <summary>
        /// Attaches the given DataManager and then resolves heraldry, which cannot resolve while no
        /// manager is set.
        /// </summary>
        public virtual void InitFromSave(DataManager newManager)
        {
            this.dataManager = newManager;
            this.RefreshHeraldry();
        }

        public virtual void Hydrate(SerializableReferenceContainer references)
        {

        }

        public virtual void Dehydrate(SerializableReferenceContainer references)
        {

        }
    }
}
