/*
 * Provides get, create and update operations on MetadataDatabase for requirement lists and their
 * requirement definitions, event definitions, contracts and sim-game conversations, using
 * parameterised SQL through Query and Execute. The update methods share one pattern: ensure the
 * row and what it references exist through a GetOrCreate method, execute an UPDATE, then re-read
 * or rebuild the row object. Event and contract updates rebuild their requirement list by deleting
 * and re-inserting its RequirementDef rows. Events also refill six aggregate tag sets from their
 * requirements, options and results. Lookup rows such as scopes, types and publish states are
 * ensured before any row that stores their IDs is written.
 */
using BattleTech.Framework;
using ZENVORIA.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This is the extension class that holds the query methods for working with the data from the SimGameDatabase.
/// </summary>
namespace BattleTech.Data {
    public static class SimGame_MDDExtensions {
        /// <summary>
        /// Returns null when no row has the ID, since FirstOrDefault yields the default for an
        /// empty result.
        /// </summary>
        public static RequirementList_MDD GetRequirementList(this MetadataDatabase mdd, string requirementListID) {
            string query = "SELECT * FROM RequirementList WHERE RequirementListID=@RequirementListID";
            return mdd.Query<RequirementList_MDD>(query, new { RequirementListID = requirementListID }).FirstOrDefault();
        }

        /// <summary>
        /// Executes the UPDATE and reads the row back; if no row has the ID, nothing changes and
        /// null is returned.
        /// </summary>
        public static RequirementList_MDD UpdateRequirementList(this MetadataDatabase mdd, string requirementListID, long requirementListTypeID) {
            string updateQuery = "UPDATE RequirementList SET RequirementListTypeID=@RequirementListTypeID WHERE RequirementListID=@RequirementListID";
            mdd.Execute(updateQuery, new { RequirementListTypeID = requirementListTypeID, RequirementListID = requirementListID });
            return mdd.GetRequirementList(requirementListID);
        }

        /// <summary>
        /// Ensures a RequirementList row exists with the given type, inserting it when absent and
        /// overwriting its type otherwise.
        /// </summary>
        public static RequirementList_MDD GetOrCreateRequirementList(this MetadataDatabase mdd, string requirementListID, long listTypeID) {
            RequirementList_MDD requirementListRow = mdd.GetRequirementList(requirementListID);
            if (requirementListRow == null) {
                //create
                requirementListRow = new RequirementList_MDD(requirementListID, listTypeID);

                string insertQuery = "INSERT INTO RequirementList (RequirementListID, RequirementListTypeID)VALUES (@RequrementListID, @RequirementListTypeID)";
                mdd.Execute(insertQuery, new { RequrementListID = requirementListID, RequirementListTypeID = listTypeID });
            }
            else {
                 //update
                requirementListRow = mdd.UpdateRequirementList(requirementListID, listTypeID);
            }
            // On the create path the object was built in memory rather than read back, so it
            // carries exactly the ID and type just inserted.
            requirementListRow.TryPopulateRequirements(mdd);
            return requirementListRow;
        }

        /// <summary>
        /// Replaces a list's requirements wholesale. The list type and list rows are ensured first,
        /// then every RequirementDef row of the list is deleted and one row is created per entry of
        /// requirements, in order. requirements must not be null, since foreach enumerates it.
        /// </summary>
        public static RequirementList_MDD UpdateRequirementList(this MetadataDatabase mdd, string requirementListID, RequirementListType listType, List<RequirementDef> requirements) {
            RequirementListType_MDD requirementListTypeRow = mdd.GetOrCreateRequrementListType(listType);
            RequirementList_MDD requirementListRow = mdd.GetOrCreateRequirementList(requirementListID, requirementListTypeRow.RequirementListTypeID);

            //clear existing requirementList entries for now
            string deleteQuery = "DELETE FROM RequirementDef WHERE RequirementListID=@RequirementListID";
            // Deleting first leaves no leftover rows when the new list is shorter; a list that had
            // three entries and now gets two would otherwise keep its .2 row. It also means each
            // GetOrCreateRequirementDef call below takes its insert path.
            mdd.Execute(deleteQuery, new { RequirementListID = requirementListRow.RequirementListID });

            int reqIndex = 0;
            foreach (RequirementDef def in requirements) {
                // IDs are positional: list Contract.c1 with two requirements yields Contract.c1.0
                // and Contract.c1.1, so reordering the input reassigns the IDs.
                string requirementDefID = $"{requirementListID}.{reqIndex}";
                mdd.GetOrCreateRequirementDef(requirementDefID, requirementListRow.RequirementListID, def);
                reqIndex++;
            }

            // Re-read so the returned row reflects the database after the rewrite.
            requirementListRow = mdd.GetRequirementList(requirementListID);

            return requirementListRow;
        }

        /// <summary>
        /// Returns null when no RequirementDef row has this ID.
        /// </summary>
        public static RequirementDef_MDD GetRequirementDef(this MetadataDatabase mdd, string requirementDefID) {
            string query = "SELECT * FROM RequirementDef WHERE RequirementDefID=@RequirementDefID";
            return mdd.Query<RequirementDef_MDD>(query, new { RequirementDefID = requirementDefID }).FirstOrDefault();
        }

        /// <summary>
        /// Overwrites every column but the ID, then reads the row back; an ID with no row changes
        /// nothing and returns null.
        /// </summary>
        public static RequirementDef_MDD UpdateRequirementDef(this MetadataDatabase mdd, string requirementDefID, string requirementListID, long eventScopeID, string requirementTagSetID, string exclusionTagSetID) {
            string updateQuery = "UPDATE RequirementDef SET RequirementListID=@RequirementListID, EventScopeID=@EventScopeID, RequirementTagSetID=@RequirementTagSetID, ExclusionTagSetID=@ExclusionTagSetID WHERE RequirementDefID=@RequirementDefID";
            mdd.Execute(updateQuery, new { RequirementDefID = requirementDefID, RequirementListID = requirementListID, EventScopeID = eventScopeID, RequirementTagSetID = requirementTagSetID, ExclusionTagSetID = exclusionTagSetID});
            return mdd.GetRequirementDef(requirementDefID);
        }

        /// <summary>
        /// Writes one requirement as a RequirementDef row plus its two tag sets. The scope row and
        /// both tag sets are ensured before the def row is inserted or updated, so the IDs it
        /// stores refer to rows that exist. requirementDef must not be null, since its Scope and
        /// tags are read.
        /// </summary>
        public static RequirementDef_MDD GetOrCreateRequirementDef(this MetadataDatabase mdd, string requirementDefID, string requirementListID, RequirementDef requirementDef) {
            //setup eventScope
            long eventScopeID = mdd.GetOrCreateEventScope(requirementDef.Scope).EventScopeID;

            //setup tagsets
            string requiredTagsetID = $"{requirementDefID}.Required";
            // Tag-set IDs derive from the def ID: Contract.c1.0 gives Contract.c1.0.Required and
            // Contract.c1.0.Excluded, so running again for the same def reuses the same tag sets.
            string excludedTagsetID = $"{requirementDefID}.Excluded";

            mdd.GetOrCreateTagSet(requiredTagsetID, requirementDef.RequirementTags, TagSetType.RequirementDefRequirement);
            mdd.GetOrCreateTagSet(excludedTagsetID, requirementDef.ExclusionTags, TagSetType.RequirementDefExclusion);

            if (mdd.GetRequirementDef(requirementDefID) == null) {
                //create a new requirement node
                RequirementDef_MDD requirementDefRow = new RequirementDef_MDD(requirementDefID, eventScopeID, requiredTagsetID, excludedTagsetID);
                string insertQuery = "INSERT INTO RequirementDef (RequirementDefID, RequirementListID, EventScopeID, RequirementTagSetID, ExclusionTagSetID) VALUES (@RequirementDefID, @RequirementListID, @EventScopeID, @RequirementTagSetID, @ExclusionTagSetID)";
                mdd.Execute(insertQuery, new { RequirementDefID = requirementDefID, RequirementListID = requirementListID, EventScopeID = eventScopeID, RequirementTagSetID = requiredTagsetID, ExclusionTagSetID = excludedTagsetID });
            }
            else {
                //update the existing requirement node
                mdd.UpdateRequirementDef(requirementDefID, requirementListID, eventScopeID, requiredTagsetID, excludedTagsetID);
            }

            //create a row data for requirementDef that we just established above
            RequirementDef_MDD requirementDefData = new RequirementDef_MDD(requirementDefID, eventScopeID, requiredTagsetID, excludedTagsetID);

            return requirementDefData;
        }

        /// <summary>
        /// Returns null when the event has no row.
        /// </summary>
        public static EventDef_MDD GetEventDef(this MetadataDatabase mdd, string eventDefID) {
            string query = "SELECT * FROM EventDef WHERE EventDefID=@EventDefID";
            return mdd.Query<EventDef_MDD>(query, new { EventDefID = eventDefID }).FirstOrDefault();
        }

        /// <summary>
        /// A new row gets an empty name, scope None, type NORMAL, publish state UNPUBLISHED and its
        /// own requirement list EventDef.{id}. Its six tag sets are created after the INSERT, which
        /// lists no tag-set columns. Their IDs are held only on the returned object until
        /// UpdateEventDef writes them to the row.
        /// </summary>
        public static EventDef_MDD GetOrCreateEventDef(this MetadataDatabase mdd, string eventDefID) {
            EventDef_MDD eventDefRow = mdd.GetEventDef(eventDefID);
            if (eventDefRow == null) {
                //create a default event def row

                //first query necessary key data
                long eventScopeID = mdd.GetOrCreateEventScope(EventScope.None).EventScopeID;
                // Each default lookup row is ensured before the INSERT, which stores their IDs.
                long eventTypeID = mdd.GetOrCreateEventType(SimGameEventDef.SimEventType.NORMAL).EventTypeID;
                long eventPublishStateID = mdd.GetOrCreateEventPublishState(SimGameEventDef.EventPublishState.UNPUBLISHED).EventPublishStateID;

                //next set up double referenced keys
                string requirementListID = mdd.GetOrCreateRequirementList($"EventDef.{eventDefID}", mdd.GetOrCreateRequrementListType(RequirementListType.Event).RequirementListTypeID).RequirementListID;

                string insertQuery = "INSERT INTO EventDef (EventDefID, Name, EventScopeID, RequirementListID, EventTypeID, EventPublishStateID) VALUES (@EventDefID, '', @EventScopeID, @RequirementListID, @EventTypeID, @EventPublishStateID)";


                mdd.Execute(insertQuery, new { EventDefID = eventDefID, EventScopeID = eventScopeID, RequirementListID = requirementListID, EventTypeID = eventTypeID, EventPublishStateID = eventPublishStateID });

                // Each tag set is named after the event with a fixed suffix, such as e1.Required
                // or e1.Removed, and starts empty.
                string requiredTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Required", new TagSet(), TagSetType.EventDefRequired).TagSetID;
                string excludedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Excluded", new TagSet(), TagSetType.EventDefExcluded).TagSetID;
                string optionRequiredTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.OptionRequired", new TagSet(), TagSetType.EventDefOptionRequired).TagSetID;
                string optionExcludedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.OptionExcluded", new TagSet(), TagSetType.EventDefOptionExcluded).TagSetID;
                string awardedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Awarded", new TagSet(), TagSetType.EventDefAdded).TagSetID;
                string removedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Removed", new TagSet(), TagSetType.EventDefRemoved).TagSetID;

                //construct the EventDef row
                eventDefRow = new EventDef_MDD(eventDefID, "", eventScopeID, requirementListID, requiredTagsTagSetID, excludedTagsTagSetID, optionRequiredTagsTagSetID, optionExcludedTagsTagSetID, awardedTagsTagSetID, removedTagsTagSetID, eventTypeID, eventPublishStateID);
            }

            //fuzz tagsets if the tags are null in the meantime
            if(eventDefRow.AllExcludedTagsTagSetID == null) {
                //next set up double referenced keys
                string requiredTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Required", new TagSet(), TagSetType.EventDefRequired).TagSetID;
                // Reached when a row has a null AllExcludedTagsTagSetID; that one column stands
                // for all six, and the names match those used on creation, so existing sets with
                // these names are reused.
                string excludedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Excluded", new TagSet(), TagSetType.EventDefExcluded).TagSetID;
                string optionRequiredTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.OptionRequired", new TagSet(), TagSetType.EventDefOptionRequired).TagSetID;
                string optionExcludedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.OptionExcluded", new TagSet(), TagSetType.EventDefOptionExcluded).TagSetID;
                string awardedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Awarded", new TagSet(), TagSetType.EventDefAdded).TagSetID;
                string removedTagsTagSetID = mdd.GetOrCreateTagSet($"{eventDefID}.Removed", new TagSet(), TagSetType.EventDefRemoved).TagSetID;

                // Only the object changes here; the row's tag-set columns stay as stored until a
                // caller such as UpdateEventDef writes them.
                eventDefRow.UpdateTagSetIDs(requiredTagsTagSetID, excludedTagsTagSetID, optionRequiredTagsTagSetID, optionExcludedTagsTagSetID, awardedTagsTagSetID, removedTagsTagSetID);
            }

            return eventDefRow;
        }

        /// <summary>
        /// Writes a SimGameEventDef to the database, keyed by Description.Id. The order matters:
        /// the row and its tag sets are ensured, the UPDATE persists the tag-set IDs held on that
        /// object, and the requirement list is rebuilt. The row is then re-read, and only after
        /// that are the aggregate tag sets refilled using the re-read IDs. AdditionalRequirements
        /// must not be null, since AddRange and a later foreach enumerate it.
        /// </summary>
        public static EventDef_MDD UpdateEventDef(this MetadataDatabase mdd, SimGameEventDef simGameEventDef) {
            string eventDefID = simGameEventDef.Description.Id;

            //create event def and it's dependencies if they don't exist
            EventDef_MDD eventDefRow = mdd.GetOrCreateEventDef(eventDefID);

            // Lookup IDs come from the event's current values, creating lookup rows for values not
            // yet stored.
            long eventScopeID = mdd.GetOrCreateEventScope(simGameEventDef.Scope).EventScopeID;
            long entryTypeID = mdd.GetOrCreateEventType(simGameEventDef.EventType).EventTypeID;
            long eventPublishStateID = mdd.GetOrCreateEventPublishState(simGameEventDef.PublishState).EventPublishStateID;



            string updateQuery = "UPDATE EventDef SET Name=@Name, EventScopeID=@EventScopeID, AllRequiredTagsTagSetID=@AllRequiredTagsTagSetID,AllExcludedTagsTagSetID=@AllExcludedTagsTagSetID, AllOptionRequiredTagsTagSetID=@AllOptionRequiredTagsTagSetID, AllOptionExcludedTagsTagSetID=@AllOptionExcludedTagsTagSetID,AllAwardedTagsTagSetID=@AllAwardedTagsTagSetID, AllRemovedTagsTagSetID=@AllRemovedTagsTagSetID,EventTypeID=@EventTypeID, EventPublishStateID=@EventPublishStateID WHERE EventDefID=@EventDefID";
            // The tag-set IDs come from eventDefRow; for a new or repaired row they exist only on
            // that object until this statement stores them.
            mdd.Execute(updateQuery, new { Name = simGameEventDef.Description.Name, EventScopeID = eventScopeID, EventDefID = eventDefID, AllRequiredTagsTagSetID = eventDefRow.AllRequiredTagsTagSetID, AllExcludedTagsTagSetID = eventDefRow.AllExcludedTagsTagSetID, AllOptionRequiredTagsTagSetID = eventDefRow.AllOptionRequiredTagsTagSetID, AllOptionExcludedTagsTagSetID = eventDefRow.AllOptionExcludedTagsTagSetID, AllAwardedTagsTagSetID = eventDefRow.AllAwardedTagsTagSetID, AllRemovedTagsTagSetID = eventDefRow.AllRemovedTagsTagSetID, EventTypeID = entryTypeID, EventPublishStateID = eventPublishStateID });

            List<RequirementDef> requirementDefs = new List<RequirementDef>();
            // Requirements goes first, so its def gets index 0 and the additional requirements
            // follow in their own order.
            requirementDefs.Add(simGameEventDef.Requirements);
            requirementDefs.AddRange(simGameEventDef.AdditionalRequirements);

            mdd.UpdateRequirementList(eventDefRow.RequirementListID, RequirementListType.Event, requirementDefs);

            //reaquire edit so we have the most updated values for eventdef
            eventDefRow = mdd.Query<EventDef_MDD>(@"SELECT * from EventDef ed where ed.EventDefID = @EventDefID", new { EventDefID = eventDefID }).FirstOrDefault();

            mdd.UpdateEventRequiredAndExcludedTags(simGameEventDef, eventDefRow);
            mdd.UpdateEventOptionRequiredAndExcludedTags(simGameEventDef, eventDefRow);
            mdd.UpdateEventAwardedAndRemovedTags(simGameEventDef, eventDefRow);
            return eventDefRow;
        }

        /// <summary>
        /// Collects the required and excluded tags of the main requirement and of each additional
        /// one. For example, a main requirement needing a, plus an additional one needing b and
        /// excluding c, gives required a, b and excluded c. Null requirements add nothing.
        /// </summary>
        private static void UpdateEventRequiredAndExcludedTags(this MetadataDatabase mdd, SimGameEventDef simGameEventDef, EventDef_MDD eventDef) {
            TagSet accRequired = new TagSet();
            TagSet accExcluded = new TagSet();

            AggregateTags(simGameEventDef.Requirements, accRequired, accExcluded);
            
            foreach (RequirementDef requrement in simGameEventDef.AdditionalRequirements) {
                AggregateTags(requrement, accRequired, accExcluded);
            }

            mdd.UpdateTagSet(eventDef.AllRequiredTagsTagSetID, accRequired);
            mdd.UpdateTagSet(eventDef.AllExcludedTagsTagSetID, accExcluded);

        }

        /// <summary>
        /// Collects tags from each option's requirement list, skipping null options and null lists.
        /// With no event or no options it returns before UpdateTagSet, so the option tag sets keep
        /// whatever they held.
        /// </summary>
        private static void UpdateEventOptionRequiredAndExcludedTags(this MetadataDatabase mdd, SimGameEventDef simGameEventDef, EventDef_MDD eventDef) {
            TagSet accRequired = new TagSet();
            TagSet accExcluded = new TagSet();

            if (simGameEventDef == null || simGameEventDef.Options == null) {
                return;
            }

            foreach (SimGameEventOption option in simGameEventDef.Options) {
                if (option != null) {
                    if (option.RequirementList != null){
                        foreach(RequirementDef requirement in option.RequirementList) {
                            AggregateTags(requirement, accRequired, accExcluded);
                        }
                    }
                }
            }


            mdd.UpdateTagSet(eventDef.AllOptionRequiredTagsTagSetID, accRequired);
            mdd.UpdateTagSet(eventDef.AllOptionExcludedTagsTagSetID, accExcluded);
        }

        /// <summary>
        /// Collects added and removed tags from every result of every result set of every option,
        /// skipping null options, result sets and results. ResultSets and Results are enumerated
        /// directly and must be non-null. With no options it returns early and the stored sets stay
        /// unchanged.
        /// </summary>
        private static void UpdateEventAwardedAndRemovedTags(this MetadataDatabase mdd, SimGameEventDef simGameEventDef, EventDef_MDD eventDef) {
            TagSet accAwardedTags = new TagSet();
            TagSet accRemovedTags = new TagSet();

            if (simGameEventDef == null || simGameEventDef.Options == null) {
                return;
            }

            foreach (SimGameEventOption option in simGameEventDef.Options) {
                if (option != null) {
                    foreach(SimGameEventResultSet resultSet in option.ResultSets) {
                        if(resultSet != null) {
                            foreach(SimGameEventResult result in resultSet.Results) {
                                if (result != null) {
                                    accAwardedTags.AddRange(result.AddedTags);
                                    accRemovedTags.AddRange(result.RemovedTags);
                                }
                            }
                        }
                    }
                }
            }


            mdd.UpdateTagSet(eventDef.AllAwardedTagsTagSetID, accAwardedTags);
            mdd.UpdateTagSet(eventDef.AllRemovedTagsTagSetID, accRemovedTags);
        }



        /// <summary>
        /// A null requirement adds nothing, so callers can pass optional requirement fields
        /// straight through.
        /// </summary>
        private static void AggregateTags(RequirementDef requirements, TagSet requiredTags, TagSet excludedTags) {
            if (requirements == null) {
                return;
            }
            
            requiredTags.AddRange(requirements.RequirementTags);
            excludedTags.AddRange(requirements.ExclusionTags);
        }

        /// <summary>
        /// Writes a contract override to the database under fileID. GetOrCreateContract ensures the
        /// row and its requirement list exist, and the list is rebuilt from the override's
        /// requirements. The descriptive columns are then updated and the object is synced through
        /// Update. ContractTypeID is written only when the row is first inserted, so an existing
        /// contract keeps its type.
        /// </summary>
        public static Contract_MDD UpdateContract(this MetadataDatabase mdd, string fileID, ContractOverride contractOverride) {
            string contractID = fileID;

            Contract_MDD contractRow = mdd.GetOrCreateContract(contractID, contractOverride.ContractTypeValue.ID, contractOverride.encounterPlayStyle, contractOverride.scope, contractOverride.excludedFromProceduralGeneration);
            // Uses the list ID stored on the row, so an existing contract keeps its original list.
            mdd.UpdateRequirementList(contractRow.RequirementListID, RequirementListType.Contract, contractOverride.requirementList);

            // Resolved again because the override's play style may differ from the one stored on
            // an existing row.
            long encounterPlayStyleID = mdd.GetOrCreateEncounterPlaystyle(contractOverride.encounterPlayStyle).EncounterPlayStyleID;

            string updateQuery = "UPDATE Contract SET Name=@Name, ShortDescription=@ShortDescription, LongDescription=@LongDescription, Difficulty=@Difficulty, EncounterPlayStyleID=@EncounterPlayStyleID, ContractScope=@ContractScope, IsExcludedFromProcedural=@ExcludedFromProcedural WHERE ContractID=@ContractID";
            mdd.Execute(updateQuery, new { Name = contractOverride.contractName, ShortDescription = contractOverride.shortDescription, LongDescription = contractOverride.longDescription, Difficulty = contractOverride.difficulty, EncounterPlayStyleID = encounterPlayStyleID, ContractScope = contractOverride.scope, ContractID = fileID, ExcludedFromProcedural = contractOverride.excludedFromProceduralGeneration });

            // The object holds the flag as 1 or 0 to match its numeric property.
            int excludedFromProcedural = contractOverride.excludedFromProceduralGeneration ? 1 : 0;
            contractRow.Update(contractOverride.contractName, contractOverride.shortDescription, contractOverride.longDescription, contractOverride.difficulty, encounterPlayStyleID, (int)contractOverride.scope, excludedFromProcedural);
            return contractRow;
        }

        /// <summary>
        /// Returns the stored row as it is when one exists, without comparing or changing its
        /// values. Otherwise it inserts a row with blank texts, difficulty 0 and a requirement list
        /// named Contract.{contractID}, and builds the object in memory.
        /// </summary>
        public static Contract_MDD GetOrCreateContract(this MetadataDatabase mdd, string contractID, int contractTypeID, EncounterPlayStyle encounterPlayStyle, ContractScope contractScope, bool excludedFromProcedural) {
            Contract_MDD contractsRow = mdd.Query<Contract_MDD>("SELECT * FROM Contract WHERE ContractID=@ContractID", new { ContractID = contractID }).FirstOrDefault();

            if (contractsRow == null) {
                long encounterPlayStyleID = mdd.GetOrCreateEncounterPlaystyle(encounterPlayStyle).EncounterPlayStyleID;
                string requirementListID = mdd.GetOrCreateRequirementList($"Contract.{contractID}", mdd.GetOrCreateRequrementListType(RequirementListType.Contract).RequirementListTypeID).RequirementListID;

                // IsExcludedFromProcedural is not among the inserted columns; UpdateContract
                // writes it, while the returned object already carries the flag.
                string insertQuery = "INSERT INTO Contract (ContractID, ContractTypeID, Name, ShortDescription, LongDescription, Difficulty, EncounterPlayStyleID, RequirementListID, ContractScope) VALUES(@ContractID, @ContractTypeID, '', '', '', 0, @EncounterPlayStyleID, @RequirementListID, @ContractScope)";
                mdd.Execute(insertQuery, new { ContractID = contractID, ContractTypeID = contractTypeID, EncounterPlayStyleID = encounterPlayStyleID, RequirementListID = requirementListID, ContractScope = contractScope});

                int excludedFromProceduralGeneration = excludedFromProcedural ? 1 : 0;

                contractsRow = new Contract_MDD(contractID, contractTypeID, encounterPlayStyleID, requirementListID, (long)contractScope, excludedFromProceduralGeneration);
            }

            return contractsRow;
        }

        /// <summary>
        /// Returns every conversation sorted by FriendlyName; an empty table yields an empty list.
        /// </summary>
        public static List<SimGameConversation_MDD> GetAllSimGameConversation(this MetadataDatabase mdd) {
            return mdd.Query<SimGameConversation_MDD>($@"SELECT * FROM SimGameConversation ORDER BY FriendlyName").ToList();
        }

        /// <summary>
        /// Returns null when the ID has no row.
        /// </summary>
        public static SimGameConversation_MDD GetSimGameConversationBySimGameConversationID(this MetadataDatabase mdd, string simGameConversationID) {
            return mdd.Query<SimGameConversation_MDD>("SELECT * FROM SimGameConversation WHERE SimGameConversationID=@SimGameConversationID ", new { SimGameConversationID = simGameConversationID }).FirstOrDefault();
        }

        /// <summary>
        /// Ensures the row exists, overwrites its friendly name and returns the row read back, so
        /// callers may pass an ID never stored before.
        /// </summary>
        public static SimGameConversation_MDD UpdateSimGameConversation(this MetadataDatabase mdd, string simGameConversationID, string friendlyName) {
            //if it doesn't exist create the row to edit
            mdd.GetOrCreateSimGameConversation(simGameConversationID);
            mdd.Execute("UPDATE SimGameConversation SET FriendlyName=@FriendlyName WHERE SimGameConversationID=@SimGameConversationID", new { FriendlyName = friendlyName, SimGameConversationID = simGameConversationID });
            return mdd.GetSimGameConversationBySimGameConversationID(simGameConversationID);
        }

        public static SimGameConversation_MDD UpdateSimGameConversation(this MetadataDatabase mdd, SimGameConversation_MDD simGameConversation) {
            return mdd.UpdateSimGameConversation(simGameConversation.SimGameConversationID, simGameConversation.FriendlyName);
        }

        //for now we will have to err on the side of caution and only create the row for this if we need to
        private static SimGameConversation_MDD GetOrCreateSimGameConversation(this MetadataDatabase mdd, string simGameConversationID) {
            // Inserts with an empty friendly name only when no row has the ID, then reads the row
            // back in both cases.
            if (mdd.GetSimGameConversationBySimGameConversationID(simGameConversationID) == null) {
                mdd.Execute("INSERT INTO SimGameConversation (SimGameConversationID, FriendlyName)VALUES (@SimGameConversationID, '')", new { SimGameConversationID = simGameConversationID });
            }

            return mdd.GetSimGameConversationBySimGameConversationID(simGameConversationID);
        }
    }
}
