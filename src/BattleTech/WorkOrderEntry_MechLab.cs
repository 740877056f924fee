/*
 * Represents a mech-lab work order that holds a C-Bill cost, a completion flag and a mech ID. A
 * MechLabGeneric order acts as a container whose costs are summed over its mech-lab sub-entries,
 * while orders of any other type report their own CBillCost. Sub-entries that are not
 * WorkOrderEntry_MechLab are skipped in each sum.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("WorkOrderEntry_MechLab")]
    public class WorkOrderEntry_MechLab : WorkOrderEntry
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsMechLabComplete { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string MechID { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        protected int CBillCost;

        public virtual int GetCBillCost()
        {
            // For a generic order this adds each direct sub-entry's raw CBillCost field, one level
            // deep, while the two split methods below call themselves on each sub-entry.
            if (this.Type == WorkOrderType.MechLabGeneric)
            {
                int totalCost = 0;
                for (int i = 0; i < this.SubEntries.Count; i++)
                {
                    WorkOrderEntry_MechLab workOrderEntry = this.SubEntries[i] as WorkOrderEntry_MechLab;
                    if (workOrderEntry != null)
                    {
                        totalCost += workOrderEntry.CBillCost;
                    }
                }
                return totalCost;
            }
            return this.CBillCost;
        }

        public int GetCBillCostForIncompleteTasks()
        {
            // For example, sub-entries costing 100 (complete) and 250 (incomplete) give 250 here,
            // 100 from GetCBillCostForCompleteTasks and 350 from GetCBillCost.
            if (this.Type == WorkOrderType.MechLabGeneric)
            {
                int totalCost = 0;
                for (int i = 0; i < this.SubEntries.Count; i++)
                {
                    WorkOrderEntry_MechLab workOrderEntry = this.SubEntries[i] as WorkOrderEntry_MechLab;
                    if (workOrderEntry != null)
                    {
                        totalCost += workOrderEntry.GetCBillCostForIncompleteTasks();
                    }
                }
                return totalCost;
            }
            if (!this.IsMechLabComplete)
            {
                return this.CBillCost;
            }
            return 0;
        }

        public int GetCBillCostForCompleteTasks()
        {
            if (this.Type == WorkOrderType.MechLabGeneric)
            {
                int totalCost = 0;
                for (int i = 0; i < this.SubEntries.Count; i++)
                {
                    WorkOrderEntry_MechLab workOrderEntry = this.SubEntries[i] as WorkOrderEntry_MechLab;
                    if (workOrderEntry != null)
                    {
                        totalCost += workOrderEntry.GetCBillCostForCompleteTasks();
                    }
                }
                return totalCost;
            }
            if (this.IsMechLabComplete)
            {
                return this.CBillCost;
            }
            return 0;
        }
        public int GetSimGameCostDays()
        {
            float cost = this.GetCost();
            float mechTechSkill = UnityGameInstance.BattleTechGame.Simulation.MechTechSkill;
            // The days are the cost divided by the company's mech-tech skill, rounded up: a cost
            // of 10 with a skill of 4 gives 2.5, which becomes 3 days.
            return UnityEngine.Mathf.CeilToInt(cost / mechTechSkill);
        }

        public void SetMechDef(MechDef def)
        {
            MechID = def.GUID;
        }

        public void SetMechLabComplete(bool isComplete)
        {
            IsMechLabComplete = isComplete;
        }

        public virtual WorkOrderEntry_MechLab MechLabParent
        {
            get
            {
                // Returns null here, and a subclass can override it to return a parent order.
                return null;
            }
        }

        /// <summary>
        /// The cost goes to the base constructor, and CBillCost is not set by this constructor.
        /// </summary>
        public WorkOrderEntry_MechLab(WorkOrderType type, string ID, string Description, string mechSimGameUID, int cost, string ToastDescription = "") : base(type, ID, Description, cost, ToastDescription, 0)
        {
            this.MechID = mechSimGameUID;
        }

        protected WorkOrderEntry_MechLab()
        {
        }
    }
}
