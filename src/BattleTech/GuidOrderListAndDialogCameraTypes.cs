/*
 * Declares the serializable IGuid contract for objects whose GUID can be read and replaced, an
 * interface exposing a name and an AI order list, and two dialog camera enums.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("IGuid")]
    public interface IGuid
    {
        string GUID { get; }

        void SetGuid(string newGuid);
    }

    public interface IAIOrderListContainer
    {
        string GetName();

        AIOrderList GetAIOrderList();
    }

    [SerializableEnum("DialogCameraDistance")]
    public enum DialogCameraDistance
    {
        Far,
        Medium,
        Close
    }

    [SerializableEnum("DialogCameraHeight")]
    public enum DialogCameraHeight
    {
        Default,
        Low,
        High
    }
}
