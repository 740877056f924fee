/*
 * Pairs a numeric ID and a name with a SimGameEventDef.EventPublishState, returning UNPUBLISHED
 * when the name is null or empty. Otherwise the ID is cast to the enum on first read and cached.
 */
namespace BattleTech.Data
{
    public class EventPublishState_MDD
    {
        /// <summary>
        /// Holds the cast result. It stays null until EventPublishState is read while Name is
        /// non-empty.
        /// </summary>
        private SimGameEventDef.EventPublishState? _eventPublishState;

        public long EventPublishStateID { get; private set; }

        public string Name { get; private set; }

        public EventPublishState_MDD()
        {
        }

        public EventPublishState_MDD(long id, string name)
        {
            this.EventPublishStateID = id;
            this.Name = name;
        }

        public SimGameEventDef.EventPublishState EventPublishState
        {
            get
            {
                // The name check takes priority over any ID. For example, ID 2 with Name "" still
                // gives UNPUBLISHED.
                if (string.IsNullOrEmpty(this.Name))
                {
                    return SimGameEventDef.EventPublishState.UNPUBLISHED;
                }
                else
                {
                    if (!this._eventPublishState.HasValue)
                    {
                        this._eventPublishState = new SimGameEventDef.EventPublishState?((SimGameEventDef.EventPublishState)EventPublishStateID);
                    }
                    return _eventPublishState.Value;
                }
            }
        }
    }

}
