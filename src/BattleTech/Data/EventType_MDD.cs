/*
 * Wraps an event type ID and a name, exposing the ID as a SimGameEventDef.SimEventType that is
 * cast once and then cached. It returns NORMAL when Name is null or empty.
 */
namespace BattleTech.Data
{
    public class EventType_MDD
    {
        private SimGameEventDef.SimEventType? _eventType;

        public long EventTypeID { get; private set; }

        public string Name { get; private set; }

        public EventType_MDD()
        {
        }

        public EventType_MDD(long id, string name)
        {
            this.EventTypeID = id;
            this.Name = name;
        }

        public SimGameEventDef.SimEventType EventType
        {
            get
            {
                // The name is checked before the cache. An instance built with the parameterless
                // constructor has a null Name, so it reports NORMAL rather than casting its zero
                // ID.
                if (string.IsNullOrEmpty(this.Name))
                {
                    return SimGameEventDef.SimEventType.NORMAL;
                }
                else
                {
                    if (!this._eventType.HasValue)
                    {
                        this._eventType = new SimGameEventDef.SimEventType?((SimGameEventDef.SimEventType)EventTypeID);
                    }
                    return _eventType.Value;
                }
            }
        }
    }

}
