/*
 * Factory that declares the types it handles and packs or unpacks instances by Type.
 */
using System;

namespace BattleTech.Serialization.Factories
{
	public interface ISerializationFactory
	{
		Type[] HandlesTypes();

		void Pack(Type type, object instance);

		object Unpack(Type type);
	}
}
