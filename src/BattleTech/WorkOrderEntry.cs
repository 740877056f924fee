/*
 * Models a work order as a tree of entries, each with its own cost and amount paid. The totals and
 * the paid check recurse through every descendant. PayCost spends money on unpaid children first,
 * depth-first in list order, before the entry itself, and returns whatever is left. Parent and
 * SubEntries carry no save attribute, so Dehydrate and Hydrate store and restore them through the
 * save's GlobalReferences, keyed by this entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Save;
using BattleTech.Serialization;
using UnityEngine.WSA;

namespace BattleTech
{
    [SerializableContract("WorkOrderEntry")]
    public abstract class WorkOrderEntry : IGuid
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public WorkOrderType Type { get; protected set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string ID { get; protected set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string Description { get; protected set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string ToastDescription { get; protected set; }
        
        /// <summary>
        /// Children whose costs roll into this entry's totals; AddSubEntry also sets each child's
        /// Parent.
        /// </summary>
        public List<WorkOrderEntry> SubEntries { get; protected set; }

        public WorkOrderEntry Parent { get; protected set; }
        public bool HasParent { get { return Parent != null;} }

        [SerializableMember(SerializationTarget.SaveGame)]
        protected int PaidCost;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected int Cost;

        public WorkOrderEntry(WorkOrderType type, string ID, string Description, int cost, string ToastDescription="", int prePaidCost = 0)
        {
            this.Type = type;
            this.ID = ID;
            this.Description = Description;
            this.ToastDescription = ToastDescription;
            this.SubEntries = new List<WorkOrderEntry>();
            this.Cost = cost;
            this.PaidCost = prePaidCost;
        }

        /// <summary>
        /// Leaves every field unset, SubEntries included, so methods that walk sub-entries need
        /// Hydrate or a subclass to fill it first.
        /// </summary>
        protected WorkOrderEntry()
        {
        }

        public void AddSubEntry(WorkOrderEntry subEntry)
        {
            this.SubEntries.Add(subEntry);
            subEntry.Parent = this;
        }

        /// <summary>
        /// Removes only the first child with a matching ID and clears that child's Parent.
        /// </summary>
        public bool RemoveSubEntry(string ID)
        {
            for (int i=0; i<this.SubEntries.Count; i++)
            {
                if (this.SubEntries[i].ID == ID)
                {
                    this.SubEntries[i].Parent = null;
                    this.SubEntries.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }


        public bool RemoveSubEntry(WorkOrderEntry entry)
        {
            if (SubEntries.Contains(entry))
            {
                SubEntries.Remove(entry);
                return true;
            }
            return false;
        }

        public bool SubEntryContainsID(string ID)
        {
            for (int i=0; i<this.SubEntries.Count; i++)
            {
                if (this.SubEntries[i].ID == ID)
                {
                    return true;
                }
            }
            return false;
        }

        public WorkOrderEntry GetSubEntry(string ID)
        {
            for (int i = 0; i < this.SubEntries.Count; i++)
            {
                if (this.SubEntries[i].ID == ID)
                {
                    return this.SubEntries[i];
                }
            }
            return null;
        }

        public int GetCost()
        {
            int cost = this.Cost;
            for (int i=0; i < this.SubEntries.Count; i++)
            {
                cost += this.SubEntries[i].GetCost();
            }
            return cost;
        }

        /// <summary>
        /// Clamps each entry's own share at 0, so an overpaid entry cannot offset what its siblings
        /// or children still owe.
        /// </summary>
        public int GetRemainingCost()
        {
            int cost = UnityEngine.Mathf.Max(0,this.Cost - this.PaidCost);
            for (int i = 0; i < this.SubEntries.Count; i++)
            {
                cost += this.SubEntries[i].GetRemainingCost();
            }
            return cost;
        }

        public int GetCostPaid()
        {
            int cost = this.PaidCost;
            for (int i=0; i<this.SubEntries.Count; i++)
            {
                cost += this.SubEntries[i].GetCostPaid();
            }
            return cost;
        }
        
        /// <summary>
        /// Example with no children, Cost 100 and PaidCost 20: paying 50 gives remain 30, so
        /// PaidCost becomes 70 and the method returns 0. Paying 100 gives remain -20, so PaidCost
        /// becomes 100 and the method returns 20. A child that uses up the money ends the call
        /// before this entry is touched.
        /// </summary>
        public int PayCost(int val)
        {
            for (int i=0; i<this.SubEntries.Count; i++)
            {
                if (!SubEntries[i].IsCostPaid())
                {
                    val = this.SubEntries[i].PayCost(val);
                    if (val <= 0)
                    {
                        return val;
                    }
                }
            }
            int remain = this.Cost - (val + this.PaidCost);
            if (remain <= 0)
            {
                this.PaidCost = this.Cost;
                val = UnityEngine.Mathf.Abs(remain);
            }
            else
            {
                this.PaidCost += val;
                val = 0;
            }

            return val;
        }

        /// <summary>
        /// Changes only this entry's own cost and leaves PaidCost alone. Lowering the cost below
        /// PaidCost makes the entry count as paid, and its remaining share clamps at 0.
        /// </summary>
        public void SetCost(int cost)
        {
            this.Cost = cost;
        }
        
        /// <summary>
        /// Paid only when every descendant is paid and this entry's PaidCost reaches its Cost.
        /// </summary>
        public bool IsCostPaid()
        {
            for (int i=0; i<this.SubEntries.Count; i++)
            {
                if (!this.SubEntries[i].IsCostPaid())
                {
                    return false;
                }
            }
            return this.PaidCost >= this.Cost;
        }


        public override string ToString()
        {
            return string.Format("[WorkOrderEntry: ID - {0}, Type - {1}, Sub Entries - {2}, Cost - {3}, Cost Paid - {4}]",
                new object[]{ this.ID, this.Type.ToString(), this.SubEntries.Count, this.GetCost(), this.GetCostPaid()});
        }

        public WorkOrderEntry this[int i]
        {
            get 
            {
                return this.SubEntries[i];
            }
        }

        public int SubEntryCount
        {
            get
            {
                return this.SubEntries.Count;
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }

        /// <summary>
        /// Restores the links Dehydrate stored under the keys "Parent" and "SubEntries" for this
        /// entry.
        /// </summary>
        public virtual void Hydrate(SimGameSave save)
        {
            this.Parent = save.GlobalReferences.GetItem<WorkOrderEntry>(this, "Parent");
            this.SubEntries = save.GlobalReferences.GetItemList<WorkOrderEntry>(this, "SubEntries");
        }

        public virtual void Dehydrate(SimGameSave save)
        {
            save.GlobalReferences.AddItem(this, "Parent", this.Parent);
            save.GlobalReferences.AddItemList(this, "SubEntries", this.SubEntries);
        }

    }
}
