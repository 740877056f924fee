/*
 * Sorts a save instance's slots into groups, decides which group each save goes to, and limits how
 * many saves each group keeps. ReasonToSlotGroupMapping turns a SaveReason into a SlotGroup, using
 * a separate table for ironman play. SlotGroupingParametersMapping holds each group's capacity and
 * full behavior and builds a fresh SlotGrouping for every group. InstanceModel owns one set of
 * these groupings and answers counts and filtered queries across all of them, while its summary
 * properties come from its most recent slot. SlotGrouping stores one group's slots and drops the
 * oldest ones once it holds more than its capacity.
 */
using System;
using System.Collections.Generic;

namespace BattleTech.Save.SaveGameStructure
{
    public class InstanceModel
    {
        /// <summary>
        /// Each instance gets its own dictionaries and SlotGrouping objects, with one entry per
        /// SlotGroup value, so slots added to one InstanceModel never appear in another.
        /// </summary>
        protected Dictionary<SlotGroup, SlotGrouping> groups = SlotGroupingParametersMapping.GetSlotGroupings();
        /// <summary>
        /// Every summary property below reads this slot, so it must be assigned before any of them
        /// is used; while it is null they throw NullReferenceException.
        /// </summary>
        protected Slot mostRecentSlot;

        public string InstanceGUID { get; protected set; }

        public bool IsCampaign => mostRecentSlot.IsCampaign;

        public bool IsIronmanCampaign => mostRecentSlot.IsIronmanCampaign;

        public bool IsSkirmish => mostRecentSlot.IsSkirmish;

        public bool IsCareer => mostRecentSlot.IsCareer;

        public DateTime LastSaveTime => mostRecentSlot.SaveTime;

        public Pilot Commander => mostRecentSlot.Commander;
        public string CompanyName => mostRecentSlot.CompanyName;
        public string CompanyLogoId => mostRecentSlot.CompanyLogoId;
        public int Duration => mostRecentSlot.Duration;

        /// <summary>
        /// Returns true as soon as any group holds at least one slot, and false when every group is
        /// empty.
        /// </summary>
        public bool HasSlots()
        {
            foreach (KeyValuePair<SlotGroup, SlotGrouping> grouping in groups)
            {
                if (grouping.Value.HasSlots)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds up the slot counts of all groups, skipping empty ones; for example, 2 auto saves
        /// plus 3 manual saves gives 5.
        /// </summary>
        public int SlotsCount()
        {
            int count = 0;
            foreach (KeyValuePair<SlotGroup, SlotGrouping> grouping in groups)
            {
                SlotGrouping group = grouping.Value;
                if (group.HasSlots)
                {
                    List<Slot> slots = group.Slots;
                    count += slots.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Flattens every group into one new list, in dictionary order and then in each group's
        /// list order; the order is not sorted by time.
        /// </summary>
        public List<SlotModel> GetAllSlots()
        {
            List<SlotModel> slots = new List<SlotModel>();
            foreach (KeyValuePair<SlotGroup, SlotGrouping> grouping in groups)
            {
                foreach (Slot slot in grouping.Value.Slots)
                {
                    slots.Add(slot);
                }
            }
            return slots;
        }

        /// <summary>
        /// A filter on GetSlots that keeps slots whose SaveReason equals the given one.
        /// </summary>
        public List<SlotModel> GetSlotsWithSaveReason(SaveReason saveReason)
        {
            return GetSlots(x => x.SaveReason == saveReason);
        }

        /// <summary>
        /// Tests each slot in every group with the condition and keeps those that pass. If the
        /// condition throws for a slot, the exception is logged and that slot counts as not
        /// matching, so one failure does not stop the query.
        /// </summary>
        public List<SlotModel> GetSlots(Func<SlotModel, bool> condition)
        {
            List<SlotModel> slots = new List<SlotModel>();
            foreach (KeyValuePair<SlotGroup, SlotGrouping> grouping in groups)
            {
                foreach (Slot slot in grouping.Value.Slots)
                {
                    bool isValid = false;
                    try
                    {
                        isValid = condition.Invoke(slot);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogError("condition funk threw an exception:\n" + e);
                    }
                    if (isValid)
                    {
                        slots.Add(slot);
                    }
                }
            }
            return slots;
        }
    }

    /// <summary>
    /// Chooses the group for a new save from its SaveReason; ironman play uses the second table,
    /// which sends every reason except CAMPAIGN_RESULT to the single Ironman group.
    /// </summary>
    public static class ReasonToSlotGroupMapping
    {
        private static Dictionary<SaveReason, SlotGroup> mapping;
        private static Dictionary<SaveReason, SlotGroup> ironmanMapping;
        /// <summary>
        /// Runs once when the type is first used. If any SaveReason value is missing from either
        /// table, it throws, and the type initializer fails for every later use of the class.
        /// </summary>
        static ReasonToSlotGroupMapping()
        {
            mapping = new Dictionary<SaveReason, SlotGroup>
            {
                {SaveReason.CAMPAIGN_RESULT, SlotGroup.INVALID },
                {SaveReason.MANUAL, SlotGroup.ManualSaves },
                {SaveReason.COMBAT_GAME_DESIGNER_TRIGGER, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_QUARTERLY_REPORT, SlotGroup.AutoSaves_2 },
                {SaveReason.SIM_GAME_EVENT_FIRED, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_EVENT_OPTION_SELECTED, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_CONTRACT_ACCEPTED, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_EVENT_RESOLVED, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_FIRST_SAVE, SlotGroup.AutoSaves_2 },
                {SaveReason.SIM_GAME_ARRIVED_AT_PLANET, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_COMPLETED_CONTRACT, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_BREADCRUMB_COMPLETE, SlotGroup.AutoSaves_1 },
                {SaveReason.SIM_GAME_IRONMAN_AUTO_SAVE, SlotGroup.AutoSaves_2 },
                {SaveReason.COMBAT_SIM_STORY_MISSION_RESTART, SlotGroup.AutoSaves_3 },
                {SaveReason.COMBAT_IRONMAN_AUTO_SAVE, SlotGroup.AutoSaves_2 }
            };
            ironmanMapping = new Dictionary<SaveReason, SlotGroup>
            {
                {SaveReason.CAMPAIGN_RESULT, SlotGroup.INVALID },
                {SaveReason.MANUAL, SlotGroup.Ironman },
                {SaveReason.COMBAT_GAME_DESIGNER_TRIGGER, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_QUARTERLY_REPORT, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_EVENT_FIRED, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_EVENT_OPTION_SELECTED, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_CONTRACT_ACCEPTED, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_EVENT_RESOLVED, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_FIRST_SAVE, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_ARRIVED_AT_PLANET, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_COMPLETED_CONTRACT, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_BREADCRUMB_COMPLETE, SlotGroup.Ironman },
                {SaveReason.SIM_GAME_IRONMAN_AUTO_SAVE, SlotGroup.Ironman },
                {SaveReason.COMBAT_SIM_STORY_MISSION_RESTART, SlotGroup.Ironman },
                {SaveReason.COMBAT_IRONMAN_AUTO_SAVE, SlotGroup.Ironman }
            };

            foreach (SaveReason enumValue in Enum.GetValues(typeof(SaveReason)))
            {
                if (mapping.ContainsKey(enumValue) == false)
                {
                    throw new Exception($"ReasonToSlotGroupMapping 'mapping' does not contain Reason {enumValue}");
                }
                if (ironmanMapping.ContainsKey(enumValue) == false)
                {
                    throw new Exception($"ReasonToSlotGroupMapping 'ironManMapping' does not contain Reason {enumValue}");
                }
            }
        }
        /// <summary>
        /// Indexes the table directly; every defined SaveReason was checked in the static
        /// constructor, so only a value outside the enum can miss.
        /// </summary>
        public static SlotGroup GetSlotGroup(SaveReason reason) => mapping[reason];
        public static SlotGroup GetIronmanSlotGroup(SaveReason reason) => ironmanMapping[reason];
    }

    /// <summary>
    /// Holds how many saves each SlotGroup keeps and what happens when it is full, and builds
    /// SlotGrouping objects from those settings.
    /// </summary>
    public static class SlotGroupingParametersMapping
    {
        struct Params
        {
            public int MaxSaves;
            public SlotGroupFullBehavior Behavior;
        }

        private static Dictionary<SlotGroup, Params> mapping;

        static SlotGroupingParametersMapping()
        {
            // int.MaxValue acts as no limit for ManualSaves and AutoSaves_2. The rotating groups
            // keep 2 (AutoSaves_1) or 1 (AutoSaves_3, Ironman), and INVALID keeps 0, so a trim
            // empties it.
            mapping = new Dictionary<SlotGroup, Params>
            {
                { SlotGroup.AutoSaves_1, new Params{MaxSaves = 2, Behavior = SlotGroupFullBehavior.AUTO_OVERWRITE_OLDEST} },
                { SlotGroup.AutoSaves_2,  new Params{ MaxSaves = int.MaxValue, Behavior = SlotGroupFullBehavior.THROW_EXCEPTION} },
                { SlotGroup.AutoSaves_3,  new Params{ MaxSaves = 1, Behavior = SlotGroupFullBehavior.AUTO_OVERWRITE_OLDEST} },
                { SlotGroup.ManualSaves,  new Params{ MaxSaves = int.MaxValue, Behavior = SlotGroupFullBehavior.THROW_EXCEPTION} },
                { SlotGroup.Ironman,  new Params{ MaxSaves = 1, Behavior = SlotGroupFullBehavior.AUTO_OVERWRITE_OLDEST} },
                { SlotGroup.INVALID,  new Params{ MaxSaves = 0, Behavior = SlotGroupFullBehavior.AUTO_OVERWRITE_OLDEST} },
            };
            // Same check as the reason tables: every SlotGroup value needs an entry, otherwise
            // type initialization fails.
            foreach (SlotGroup slotGroup in Enum.GetValues(typeof(SlotGroup)))
            {
                if (mapping.ContainsKey(slotGroup) == false)
                {
                    throw new Exception($"SlotGroupingParametersMapping 'mapping' does not contain SlotGroup {slotGroup}");
                }
            }
        }
        /// <summary>
        /// Builds new SlotGrouping objects on each call, so callers share no slot lists.
        /// </summary>
        public static Dictionary<SlotGroup, SlotGrouping> GetSlotGroupings()
        {
            var returnVal = new Dictionary<SlotGroup, SlotGrouping>(mapping.Count);
            foreach (KeyValuePair<SlotGroup, Params> grouping in mapping)
            {
                SlotGroup type = grouping.Key;
                Params param = grouping.Value;
                SlotGrouping newGrouping = new SlotGrouping(param.MaxSaves, param.Behavior);
                returnVal[type] = newGrouping;
            }
            return returnVal;
        }

        /// <summary>
        /// True for every group whose behavior is not AUTO_OVERWRITE_OLDEST, which in the table
        /// above means ManualSaves and AutoSaves_2; Trim never removes slots from those groups
        /// because their limit is int.MaxValue.
        /// </summary>
        public static bool IsPermanentSlotGroup(SlotGroup slotGroup) => mapping[slotGroup].Behavior != SlotGroupFullBehavior.AUTO_OVERWRITE_OLDEST;
    }

    /// <summary>
    /// The slots of one SlotGroup, together with the limit and the behavior used when that limit is
    /// exceeded.
    /// </summary>
    public class SlotGrouping
    {
        public int MaxSaves { get; private set; }
        public SlotGroupFullBehavior FullBehavior { get; private set; }
        /// <summary>
        /// Exposes the internal list itself, so changes made through it by callers skip AddSlot,
        /// Delete and Trim.
        /// </summary>
        public List<Slot> Slots => slots;
        public bool HasSlots => slots.Count > 0;
        /// <summary>
        /// A rotating group always reports space, because Trim makes room by deleting the oldest
        /// slots; a THROW_EXCEPTION group has space only while below MaxSaves.
        /// </summary>
        public bool HasSpace => slots.Count < MaxSaves || FullBehavior == SlotGroupFullBehavior.AUTO_OVERWRITE_OLDEST;

        private List<Slot> slots = new List<Slot>();
        public SlotGrouping(int maxSaves, SlotGroupFullBehavior behavior)
        {
            MaxSaves = maxSaves;
            FullBehavior = behavior;
        }

        /// <summary>
        /// Appends without checking the limit; the count can exceed MaxSaves until Trim runs.
        /// </summary>
        public bool AddSlot(Slot slot)
        {
            slots.Add(slot);
            return true;
        }

        /// <summary>
        /// Returns false and deletes nothing when the slot is not in this group; otherwise removes
        /// it from the list and then calls Delete on the slot.
        /// </summary>
        public bool Delete(Slot slot)
        {
            int index = slots.IndexOf(slot);
            if (index < 0)
            {
                return false;
            }
            slots.RemoveAt(index);
            slot.Delete();
            return true;
        }

        /// <summary>
        /// Calls Delete on every slot first and then empties the list.
        /// </summary>
        public void Delete()
        {
            foreach (Slot slot in slots)
            {
                slot.Delete();
            }
            slots.Clear();
        }

        /// <summary>
        /// Does nothing while the count is within MaxSaves. Otherwise it sorts newest first and
        /// removes from the end. Example: AutoSaves_1 (MaxSaves 2) holding 3 slots sorts them, then
        /// removes and deletes only the oldest.
        /// </summary>
        public void Trim()
        {
            if (slots.Count <= MaxSaves || HasSlots == false)
            {
                return;
            }
            //Sort
            slots.Sort(NewestToOldestSlotSort);
            while (slots.Count > MaxSaves)
            {
                int lastpos = slots.Count - 1;
                Slot lastSlot = slots[lastpos];
                slots.RemoveAt(lastpos);
                lastSlot.Delete();
            }
        }

        /// <summary>
        /// Comparison for List.Sort that places newer slots first: -1 when x is newer, 1 when x is
        /// older, and 0 when neither, so slots with equal times may end in any order.
        /// </summary>
        private int NewestToOldestSlotSort(Slot x, Slot y)
        {
            if (x.IsNewerThan(y))
            {
                return -1;
            }
            if (x.IsOlderThan(y))
            {
                return 1;
            }
            return 0;
        }
    }
}
