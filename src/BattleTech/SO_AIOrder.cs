/*
 * Defines the base AI order type, a box that wraps one order for serialization, a component that
 * holds an order on a game object, and a list of boxed orders. The base AIOrder reports
 * INVALID_UNSET as its type, so its own validation yields an error; its save and load do nothing.
 * AIOrderList writes its count and then each box to a SerializationStream. Its Load reads the same
 * layout back, and its ReattachReferences passes the encounter object lookup on to every box in
 * order.
 */
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Lets a scene object carry a reference to one AIOrder.
    /// </summary>
    public class AIOrderWrapper : MonoBehaviour
    {
        public AIOrder aiOrder;
    }

    [Serializable]
    [SerializableContract("AIOrderBox")]
    public class AIOrderBox : SerialBox<AIOrder>
    {
    }

    [SerializableContract("AIOrder")]
    public class AIOrder : ScriptableObject, ISaveable, IJsonTemplated, IReferenceHolder
    {
        /// <summary>
        /// Values are set explicitly and don't follow declaration order; SetBehaviorTree is 9
        /// although it sits between 3 and 4, so a new entry needs a number not already taken.
        /// </summary>
        public enum OrderTypeEnum
        {
            INVALID_UNSET = -1,
            SetPatrolRoute = 0,
            MoveToLocation = 1,
            PreferTarget = 2,
            StayInsideRegion = 3,
            SetBehaviorTree = 9,
            SetBehaviorValue = 4,
            AddMagicKnowledge = 5,
            AddMagicKnowledgeByTag = 8,
            ResetMagicKnowledge = 6,
            ResetAllKnowledge = 7,
            ProximityByTag = 10,
            ResetAllBehaviorValues = 11,
            RemoveBehaviorValue = 12,
            InformLanceOfGuard = 13,
            IgnoreTarget = 14,
            AddRegionToExclusionList = 15
        }

        /// <summary>
        /// The base class returns INVALID_UNSET; a subclass that does not override this fails
        /// Validate.
        /// </summary>
        public virtual AIOrder.OrderTypeEnum OrderType
        {
            get
            {
                return AIOrder.OrderTypeEnum.INVALID_UNSET;
            }
        }

        /// <summary>
        /// Returns one CanNotBeInvalidUnset entry, naming the asset by base.name, when OrderType is
        /// unset, and an empty list otherwise; encounterObjectDict is not read here.
        /// </summary>
        public virtual List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
        {
            List<EncounterObjectValidationEntry> list = new List<EncounterObjectValidationEntry>();
            if (this.OrderType == AIOrder.OrderTypeEnum.INVALID_UNSET)
            {
                EncounterObjectValidationEntry item = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, base.name, "OrderType");
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Zero bytes, matching the base Save, which writes nothing.
        /// </summary>
        public virtual int Size()
        {
            return 0;
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        public virtual void Save(SerializationStream stream)
        {
        }

        public virtual void Load(SerializationStream stream)
        {
        }

        public virtual void LoadComplete()
        {
        }

        public virtual string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AIOrder>(this);
        }

        public virtual void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AIOrder>(this, json);
        }

        /// <summary>
        /// The template comes from a new base AIOrder, so it shows only base fields even when
        /// called on a subclass.
        /// </summary>
        public virtual string GenerateJSONTemplate()
        {
            AIOrder inst = new AIOrder();
            return JSONSerializationUtility.ToJSON<AIOrder>(inst);
        }

        public virtual void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
        }
    }

    [Serializable]
    [SerializableContract("AIOrderList")]
    public class AIOrderList : ISaveable, IReferenceHolder
    {
        /// <summary>
        /// Gets or sets the order held by the box at index i, with the same index bounds as the
        /// list.
        /// </summary>
        public AIOrder this[int i]
        {
            get
            {
                return this.contentsBox[i].CargoVTwo;
            }
            set
            {
                this.contentsBox[i].CargoVTwo = value;
            }
        }

        public int Count
        {
            get
            {
                return this.contentsBox.Count;
            }
        }

        /// <summary>
        /// Returns an empty list; the contained orders are not validated here.
        /// </summary>
        public virtual List<EncounterObjectValidationEntry> Validate(EncounterObjectGameLogic containingObject)
        {
            return new List<EncounterObjectValidationEntry>();
        }

        public virtual void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            for (int i = 0; i < this.contentsBox.Count; i++)
            {
                this.contentsBox[i].ReattachReferences(encounterObjectDictionary);
            }
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// One int for the count plus each box's size, following the Save layout; boxes sized 8 and
        /// 12 give STORAGE_SPACE_INT + 20.
        /// </summary>
        public virtual int Size()
        {
            int size = 0;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < this.Count; i++)
            {
                size += this.contentsBox[i].Size();
            }
            return size;
        }

        public virtual void Save(SerializationStream stream)
        {
            // The count comes first so Load knows how many boxes to read.
            stream.PutInt(this.Count);
            for (int i = 0; i < this.Count; i++)
            {
                this.contentsBox[i].Save(stream);
            }
        }

        public virtual void Load(SerializationStream stream)
        {
            // Reads the count written by Save, then reads that many boxes in sequence, so the
            // stream position stays in step with the saved layout. The saved boxes replace the
            // authored ones.
            int @int = stream.GetInt();
            this.contentsBox.Clear();
            // A stored count of zero leaves the list empty.
            for (int i = 0; i < @int; i++)
            {
                AIOrderBox aiOrderBox = new AIOrderBox();
                aiOrderBox.Load(stream);
                this.contentsBox.Add(aiOrderBox);
            }
        }

        /// <summary>
        /// Does nothing and is not passed on to the boxes.
        /// </summary>
        public void LoadComplete()
        {
        }

        /// <summary>
        /// Backing store for the indexer, Count, Size, Save and Load; it is serialized for all
        /// targets.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<AIOrderBox> contentsBox = new List<AIOrderBox>();
    }
}
