/*
 * Holds an ID and a name for an EventScope and converts the ID to that enum on demand. It returns
 * EventScope.None whenever Name is null or empty.
 */
namespace BattleTech.Data
{
    public class EventScope_MDD
    {
        private EventScope? _eventScope;

        public long EventScopeID { get; private set; }

        public string Name { get; private set; }

        public EventScope_MDD()
        {
        }

        public EventScope_MDD(long id, string name)
        {
            this.EventScopeID = id;
            this.Name = name;
        }

        public EventScope EventScope
        {
            get
            {
                if (string.IsNullOrEmpty(this.Name))
                {
                    return EventScope.None;
                }
                else
                {
                    // The cast runs only once and later reads return the cached value. Only the
                    // constructor ever sets the ID.
                    if (!this._eventScope.HasValue)
                    {
                        this._eventScope = new EventScope?((EventScope)EventScopeID);
                    }
                    return _eventScope.Value;
                }
            }
        }
    }

}
