/*
 * Internal callback invoked with an untyped object payload.
 */
namespace BattleTech.Network.Services.Types
{
    internal interface ICallback
    {
        void Invoke(object dto);
    }
}
