/*
 * Keeps an ordered list of DesignResultBox wrappers and exposes the DesignResult inside each by
 * index. It passes reference reattachment on to every box. It writes itself as an int count
 * followed by each box's own data, and reads back the same layout.
 */
namespace BattleTech.Framework
{
    using System;
    using System.Collections.Generic;

    using BattleTech.Serialization;
    using ZENVORIA.Util;

    [Serializable]
    [SerializableContract("DesignResultList")]
    public class DesignResultList : ISaveable
    {
        /// <summary>
        /// Backing list; the indexer, Count, Size, Save and ReattachReferences all work over it in
        /// order.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<DesignResultBox> contentsBox = new List<DesignResultBox>(); 

        #region "Accessors and Modifiers"

        /// <summary>
        /// Reads or replaces CargoVTwo of the box at i. An index outside 0..Count-1 makes the List
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public DesignResult this[int i]
        {
            get
            {
                return contentsBox[i].CargoVTwo;
            }

            set
            {
                contentsBox[i].CargoVTwo = value;
            }
        }
        
        public int Count
        {
            get
            {
                return contentsBox.Count;
            }
        }

        #endregion

        #region "Validation"

        /// <summary>
        /// Reports no validation entries, whatever the containing object.
        /// </summary>
        public virtual List<EncounterObjectValidationEntry> Validate(EncounterObjectGameLogic containingObject)
        {
            return new List<EncounterObjectValidationEntry>();
        }

        #endregion

        #region "Reference Reattachment"

        public virtual void ReattachReferences(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            for (int i = 0; i < this.contentsBox.Count; ++i)
            {
                this.contentsBox[i].ReattachReferences(encounterObjectDictionary);
            }
        }

        #endregion


        #region "Saveable Interface"

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Must match Save: one int slot for the count, then each box's Size. With two boxes the
        /// result is STORAGE_SPACE_INT plus both box sizes.
        /// </summary>
        public virtual int Size()
        {
            int size = 0;

            size += Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < this.Count; ++i)
            {
                size += this.contentsBox[i].Size();
            }

            return size;
        }

        public virtual void Save(SerializationStream stream)
        {
            stream.PutInt(this.Count);
            for (int i = 0; i < this.Count; ++i)
            {
                this.contentsBox[i].Save(stream);
            }
        }

        /// <summary>
        /// Reads the count Save wrote, then loads that many new boxes. It appends them to whatever
        /// contentsBox already holds.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            int newCount = stream.GetInt();
       
            for (int i = 0; i < newCount; ++i)
            {
                DesignResultBox box = new DesignResultBox();
                box.Load(stream);
                this.contentsBox.Add(box);
            }
        }

        public void LoadComplete()
        {

        }
        #endregion
    }
}
