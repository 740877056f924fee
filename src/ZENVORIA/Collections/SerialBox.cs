/*
 * Wraps one ScriptableObject cargo of type T so it can be saved in two ways. Through the
 * attribute-driven Serializer, SaveSerialBox runs before serialization to fill cargoTypeName and
 * cargoStreamVTwo, and LoadSerialBox runs after deserialization to rebuild the cargo. Through
 * ISaveable, Save writes cargoStream as the cargo's type name followed by its own Save output, and
 * Load reads that array back through the same LoadSerialBox. CargoVTwo resolves lazily from the
 * cached object, the serialized cargo field, or cargoStreamVTwo, in that order.
 */
using System;
using ZENVORIA.Util;
using UnityEngine;
using System.Collections.Generic;
using BattleTech.Serialization;
using BattleTech;

namespace ZENVORIA.Collections {
	[Serializable]
	[SerializableContract("SerialBox")]
	public class SerialBox<T> : ISaveable, IReferenceHolder where T : ScriptableObject, ISaveable, IReferenceHolder, new() {
		[SerializableMember(SerializationTarget.Exported)]
		[SerializeField]
		private T cargo;

		[SerializableMember(SerializationTarget.All)]
		[ArraySerializationOptions(ArraySerializationOptions.None)]
		public byte[] cargoStreamVTwo;
		public T myCargoVTwo;
		public T CargoVTwo {
			get {
				// The getter can call LoadSerialBox, which assigns through the setter, so reading
				// this property may clear cargo and decode the stream on first access.
				if (myCargoVTwo == null) {
					if (cargo != null) {
						myCargoVTwo = cargo;
					} else if (cargoStreamVTwo != null && cargoStreamVTwo.Length > 0) {
						LoadSerialBox();
					}
				}
				return myCargoVTwo;
			}
			set {
				myCargoVTwo = value;
				// Clearing cargo stops the older serialized field from being picked up again in
				// preference to the new value.
				cargo = null;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		public string cargoTypeName = string.Empty;
		public byte[] cargoStream;

		[PreSerialization]
		public virtual int SaveSerialBox() {
			// With no cargo, the type name is emptied, so LoadSerialBox skips the V2 branch on the
			// way back in.
			if (CargoVTwo == null) {
				cargoTypeName = string.Empty;
				cargoStreamVTwo = new byte[0];
				return 0;
			} else {
				cargoTypeName = CargoVTwo.GetType().FullName;
			}
			object serializedCargo = Serializer.Serialize(CargoVTwo, CargoVTwo.GetType(), SerializationTarget.All, TargetMaskOperation.HAS_ANY);
			cargoStreamVTwo = (byte[])serializedCargo;
			return cargoStreamVTwo.Length;
		}

		[PostDeserialization]
		public virtual int LoadSerialBox() {
			// V2 data wins whenever a type name is present. The as-cast leaves the cargo null if
			// the deserialized object is not a T.
			if ((cargoStreamVTwo != null) && (!string.IsNullOrEmpty(cargoTypeName))) {
				Type type = Type.GetType(cargoTypeName);
				CargoVTwo = Serializer.Deserialize(cargoStreamVTwo, type, SerializationTarget.All, TargetMaskOperation.HAS_ANY) as T;
			}
			else if (cargoStream != null && cargoStream.Length > 0) {
				// Fallback for data written by Save: GetDynamicType reads the type name and the
				// cargo that Save wrote into cargoStream.
				SerializationStream stream = new SerializationStream(cargoStream);
				cargo = stream.GetDynamicType<T>();
				myCargoVTwo = cargo;
				return cargoStream.Length;
			}
			return 0;
		}

		public virtual void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
			if (CargoVTwo != null) {
				CargoVTwo.ReattachReferences(encounterObjectDictionary);
			}
		}

		public virtual bool ShouldSave() {
			return true;
		}

		/// <summary>
		/// Calls SaveSerialBox for its effect on the V2 fields. The size reported is that of the
		/// cargoStream that Save writes: the cargo's type name and the cargo, as Load reads them.
		/// </summary>
		public virtual int Size() {
			int size = 0;
			SaveSerialBox();
			// The length passed in is the same one Save uses to allocate cargoStream, and it is
			// zero with no cargo.
			return size + Serialization.StorageSpaceByteArray(CargoVTwo == null ? 0 : Serialization.StorageSpaceDynamicType(CargoVTwo));
		}
		public virtual void Save(SerializationStream stream) {
			// The array is sized exactly by StorageSpaceDynamicType; an empty cargo gives a
			// zero-length array, which LoadSerialBox ignores on load.
			this.cargoStream = new byte[CargoVTwo == null ? 0 : Serialization.StorageSpaceDynamicType(CargoVTwo)];
			if (CargoVTwo != null) {
				SerializationStream cargoWriter = new SerializationStream(this.cargoStream);
				cargoWriter.PutString(CargoVTwo.GetType().FullName);
				CargoVTwo.Save(cargoWriter);
			}
			stream.PutByteArray(this.cargoStream);
		}
		public virtual void Load(SerializationStream stream) {
			this.cargoStream = stream.GetByteArray();
			this.LoadSerialBox();
		}
		public virtual void LoadComplete() {
		}
	}
}
