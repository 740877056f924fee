/*
 * Get-or-create helpers that make sure a lookup-table row exists for an enum value in the metadata
 * database and then return it. Each method queries first. On a miss it inserts a row whose ID is
 * the enum's numeric value and whose Name is its ToString text, then returns an object built in
 * memory rather than read back. TagSetType and RequirementListType rows are matched by Name, while
 * the event and encounter tables are matched by ID.
 */
using System.Linq;
using ZENVORIA.Data;

namespace BattleTech.Data {
    public static class Types_MDDExtensions {


        public static TagSetType_MDD GetOrCreateTagSetType(this MetadataDatabase mdd, TagSetType tagSetType) {

            // A row counts only if its Name equals the enum member's name. For example, a member
            // with value 3 named Foo is looked up as Name='Foo' and, if absent, inserted as (3,
            // 'Foo').
            TagSetType_MDD tagSetTypeTable = mdd.Query<TagSetType_MDD>("SELECT * FROM TagSetType WHERE Name=@Name", new {Name = tagSetType.ToString()}).FirstOrDefault();
            if (tagSetTypeTable == null) {
                tagSetTypeTable = new TagSetType_MDD((long)tagSetType, tagSetType.ToString());
                mdd.Execute("INSERT INTO TagSetType (TagSetTypeID, Name) VALUES (@TagSetTypeID, @Name)", new {
                    TagSetTypeID = tagSetTypeTable.TagSetTypeID,
                    Name = tagSetTypeTable.Name
                });
            }

            // Never null here: it is either the existing row or the one just inserted.
            return tagSetTypeTable;
        }

        /// <summary>
        /// Lookup only: returns null when no row carries the enum's name, and leaves creation to
        /// GetOrCreateRequrementListType.
        /// </summary>
        public static RequirementListType_MDD GetRequrementListType(this MetadataDatabase mdd, RequirementListType requirementListType) {
            return mdd.Query<RequirementListType_MDD>("SELECT * FROM RequirementListType WHERE Name=@Name", new {Name = requirementListType.ToString()}).FirstOrDefault();
        }

        public static RequirementListType_MDD GetOrCreateRequrementListType(this MetadataDatabase mdd, RequirementListType requirementListType) {
            // Computed once and used for both the new object and the insert, so the two cannot
            // disagree.
            string requirementListTypeString = requirementListType.ToString();

            RequirementListType_MDD requirementListTypeTable = GetRequrementListType(mdd, requirementListType);
            if (requirementListTypeTable == null) {
                requirementListTypeTable = new RequirementListType_MDD((long)requirementListType, requirementListTypeString);
                mdd.Execute("INSERT INTO RequirementListType (RequirementListTypeID, Name) VALUES(@RequirementListID, @Name)",
                    new { RequirementListID = requirementListTypeTable.RequirementListTypeID, Name = requirementListTypeString });
            }

            return requirementListTypeTable;
        }

        public static EventScope_MDD GetOrCreateEventScope(this MetadataDatabase mdd, EventScope eventScope) {
            // The enum goes through int before widening to long, so its values must fit in int.
            // Matching is by ID, so a stored row with a different Name is still returned as it is.
            long eventScopeId = (int)eventScope;
            EventScope_MDD eventScopeTable = mdd.Query<EventScope_MDD>("SELECT * FROM EventScope WHERE EventScopeID=@EventScopeID",
                    new { EventScopeID = eventScopeId }).FirstOrDefault();
            if (eventScopeTable == null) {
                eventScopeTable = new EventScope_MDD(eventScopeId, eventScope.ToString());
                mdd.Execute("INSERT INTO EventScope (EventScopeID, Name) VALUES(@EventScopeID, @Name)",
                    new { EventScopeID = eventScopeTable.EventScopeID, Name = eventScopeTable.Name });
            }
            return eventScopeTable;
        }

        /// <summary>
        /// Same ID-keyed pattern as GetOrCreateEventScope, applied to the sim event type enum.
        /// </summary>
        public static EventType_MDD GetOrCreateEventType(this MetadataDatabase mdd, SimGameEventDef.SimEventType eventType) {
            long eventTypeId = (int)eventType;
            EventType_MDD evenTypeTable = mdd.Query<EventType_MDD>("SELECT * FROM EventType WHERE EventTypeID=@EventTypeID",
                new { EventTypeID = eventTypeId }).FirstOrDefault();
            if (evenTypeTable == null) {
                evenTypeTable = new EventType_MDD(eventTypeId, eventType.ToString());
                mdd.Execute("INSERT INTO EventType (EventTypeID, Name) VALUES(@EventTypeID, @Name)", new {
                    EventTypeID = evenTypeTable.EventTypeID,
                    Name = evenTypeTable.Name
                });
            }
            return evenTypeTable;
        }

        public static EventPublishState_MDD GetOrCreateEventPublishState(this MetadataDatabase mdd, SimGameEventDef.EventPublishState eventPublishState) {
            long eventPublishStateId = (int)eventPublishState;
            EventPublishState_MDD eventPublishStateTable = mdd.Query<EventPublishState_MDD>("SELECT * FROM EventPublishState WHERE EventPublishStateID=@EventPublishStateID",
                new { EventPublishStateID = eventPublishStateId }).FirstOrDefault();
            if (eventPublishStateTable == null) {
                eventPublishStateTable = new EventPublishState_MDD(eventPublishStateId, eventPublishState.ToString());
                mdd.Execute("INSERT INTO EventPublishState (EventPublishStateID, Name) VALUES(@EventPublishStateID, @Name)",
                    new { EventPublishStateID = eventPublishStateTable.EventPublishStateID, Name = eventPublishStateTable.Name });
            }

            return eventPublishStateTable;
        }


        public static EncounterPlayStyle_MDD GetOrCreateEncounterPlaystyle(this MetadataDatabase mdd, EncounterPlayStyle encounterPlayStyle) {
            long encounterPlayStyleId = (int)encounterPlayStyle;
            EncounterPlayStyle_MDD encounterPlayStyleTable = mdd.Query<EncounterPlayStyle_MDD>("SELECT * FROM EncounterPlayStyle WHERE EncounterPlayStyleID=@EncounterPlayStyleID",
                new { EncounterPlayStyleID = encounterPlayStyleId }).FirstOrDefault();
            if (encounterPlayStyleTable == null) {
                string encounterPlayStyleName = encounterPlayStyle.ToString();
                // Here the row is inserted before the returned object is built. Both use the same
                // ID and name, so the order does not change the result.
                mdd.Execute("INSERT INTO EncounterPlayStyle (EncounterPlayStyleID, Name) VALUES(@EncounterPlayStyleID, @Name)",
                    new { EncounterPlayStyleID = encounterPlayStyleId, Name = encounterPlayStyleName });
                encounterPlayStyleTable = new EncounterPlayStyle_MDD(encounterPlayStyleId, encounterPlayStyleName);
            }
            return encounterPlayStyleTable;
        }
    }
}
