/*
 * Socket endpoint that also takes messages as an event id plus string data.
 */
namespace BattleTech.Network {
    
    public interface IManagedSocketEndpoint : ISocketEndpoint {
        void AddMessage(string eventId, string data);
    }
}
