/*
 * Holds one EventDef row: the event's scope, type, publish state, requirement list ID and six
 * tag-set IDs. These tag sets collect the event's required, excluded, option-required,
 * option-excluded, awarded and removed tags. Each lookup entry is resolved lazily and cached on
 * first access. Scope, type and publish state are built from enum names without a database call,
 * while the requirement list is queried through MetadataDatabase.Instance. Within the class, only
 * UpdateTagSetIDs changes fields after construction, and only the tag-set IDs.
 */
namespace BattleTech.Data {
    public class EventDef_MDD {
        private RequirementList_MDD _requirementList;
        private EventScope_MDD _eventScope;
        private EventType_MDD _eventType;
        private EventPublishState_MDD _eventPublishState;

        public string EventDefID { get; private set; }

        public string Name { get; private set; }

        public long EventScopeID { get; private set; }

        public string RequirementListID { get; private set; }

        public string AllRequiredTagsTagSetID { get; private set; }

        public string AllExcludedTagsTagSetID { get; private set; }

        public string AllOptionRequiredTagsTagSetID { get; private set; }

        public string AllOptionExcludedTagsTagSetID { get; private set; }

        public string AllAwardedTagsTagSetID { get; private set; }

        public string AllRemovedTagsTagSetID { get; private set; }

        public long EventTypeID { get; private set; }

        public long EventPublishStateID { get; private set; }



        public EventDef_MDD() {
        }

        /// <summary>
        /// The entryTypeID argument fills EventTypeID.
        /// </summary>
        public EventDef_MDD(string eventDefID, string name, long eventScopeID, string requirementListID, string allRequiredTagsTagSetID, string allExcludedTagsTagSetID, string allOptionRequiredTagsTagSetID, string allOptionExcludedTagsTagSetID, string allAwardedTagsTagSetID, string allRemovedTagsTagSetID, long entryTypeID, long eventPublishStateID) {
            this.EventDefID = eventDefID;
            this.Name = name;
            this.EventScopeID = eventScopeID;
            this.RequirementListID = requirementListID;
            this.AllRequiredTagsTagSetID = allRequiredTagsTagSetID;
            this.AllExcludedTagsTagSetID = allExcludedTagsTagSetID;
            this.AllOptionRequiredTagsTagSetID = allOptionRequiredTagsTagSetID;
            this.AllOptionExcludedTagsTagSetID = allOptionExcludedTagsTagSetID;
            this.AllAwardedTagsTagSetID = allAwardedTagsTagSetID;
            this.AllRemovedTagsTagSetID = allRemovedTagsTagSetID;
            this.EventTypeID = entryTypeID;
            this.EventPublishStateID = eventPublishStateID;
        }

        /// <summary>
        /// Queried once and then cached, so later changes to the stored list are not seen by this
        /// instance. A null result (no such list) is not cached, so the next access queries again.
        /// </summary>
        public RequirementList_MDD RequirementListEntry {
            get {
                if (_requirementList == null) {
                    _requirementList = MetadataDatabase.Instance.GetRequirementList(RequirementListID);
                }
                return _requirementList;
            }
        }

        public EventScope_MDD EventScopeEntry {
            get {
                if(_eventScope == null) {
                    RefreshEventScope();
                }
                return _eventScope;
            }
        }
        public void RefreshEventScope() {
            // Enum ToString yields the member name, or the numeric value as text when no member
            // matches; the type and publish-state entries below behave the same way.
            _eventScope = new EventScope_MDD(EventScopeID, ((EventScope)EventScopeID).ToString());
        }

        public EventType_MDD EventTypeEntry {
            get {
                if(_eventType == null) {
                    RefreshEventType();
                }
                return _eventType;
            }
        }
        public void RefreshEventType() {
            _eventType = new EventType_MDD(EventTypeID, ((SimGameEventDef.SimEventType)EventTypeID).ToString());
        }

        public EventPublishState_MDD PublishStateEntry {
            get {
                if(_eventPublishState == null) {
                    RefreshEventPublishState();
                }
                return _eventPublishState;
            }
        }
        public void RefreshEventPublishState() {
            _eventPublishState = new EventPublishState_MDD(EventPublishStateID, ((SimGameEventDef.EventPublishState)EventPublishStateID).ToString());
        }

        /// <summary>
        /// Changes only the in-memory IDs; GetOrCreateEventDef uses this for rows lacking tag sets,
        /// and UpdateEventDef later writes the IDs to the EventDef row.
        /// </summary>
        public void UpdateTagSetIDs(string allRequiredTagsTagSetID, string allExcludedTagsTagSetID, string allOptionRequiredTagsTagSetID, string allOptionExcludedTagsTagSetID, string allAwardedTagsTagSetID, string allRemovedTagsTagSetID) {
            this.AllRequiredTagsTagSetID = allRequiredTagsTagSetID;
            this.AllExcludedTagsTagSetID = allExcludedTagsTagSetID;
            this.AllOptionRequiredTagsTagSetID = allOptionRequiredTagsTagSetID;
            this.AllOptionExcludedTagsTagSetID = allOptionExcludedTagsTagSetID;
            this.AllAwardedTagsTagSetID = allAwardedTagsTagSetID;
            this.AllRemovedTagsTagSetID = allRemovedTagsTagSetID;
        }
    }
}
