/*
 * Converts class instances to and from byte arrays; both methods default to target All and mask
 * HAS_ANY, and Deserialize can take an existing object.
 */
namespace BattleTech.Serialization
{
	public interface ISerialization
	{
		T Deserialize<T>(byte[] data, SerializationTarget target = SerializationTarget.All, TargetMaskOperation maskOperation = TargetMaskOperation.HAS_ANY, T existingObject = null) where T : class;

		byte[] Serialize<T>(T instance, SerializationTarget target = SerializationTarget.All, TargetMaskOperation maskOperation = TargetMaskOperation.HAS_ANY) where T : class;
	}
}
