using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZENVORIA.Util
{
	/// <summary>
	/// Thrown when a value does not fit or does not match the tag read back.
	/// </summary>
	public class SerializationException : Exception
	{
		public SerializationException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// A cursor over a byte array that writes and reads tagged values with Serialization. Values
	/// must be read back in the order and type they were written. The window runs from the offset
	/// given to the stream for size bytes (0 or less means to the end of the array).
	/// </summary>
	public class SerializationStream : IDisposable
	{
		public byte[] bytes;

		public int offset;

		private int end;

		public SerializationStream(byte[] bytes) : this(bytes, 0, 0)
		{
		}

		public SerializationStream(byte[] bytes, int offset, int size)
		{
			SetBuffer(bytes, offset, size);
		}

		/// <summary>
		/// Copies what is left of the other stream's window into a new array starting at 0, so the
		/// copy survives the other buffer being reused.
		/// </summary>
		public SerializationStream(SerializationStream other)
		{
			int length = other.end - other.offset;
			byte[] copy = new byte[length];
			Buffer.BlockCopy(other.bytes, other.offset, copy, 0, length);
			SetBuffer(copy, 0, length);
		}

		public void SetBuffer(byte[] bytes, int offset, int size)
		{
			this.bytes = bytes;
			this.offset = offset;
			int length = (bytes == null) ? 0 : bytes.Length;
			end = (size <= 0) ? length : System.Math.Min(length, offset + size);
		}

		/// <summary>
		/// Bytes left in the window; Serialization reads a 0 size as "to the end of the array", so
		/// an exhausted window is refused here.
		/// </summary>
		private int Space
		{
			get
			{
				int space = end - offset;
				if (space <= 0)
				{
					throw new SerializationException("Not enough space");
				}
				return space;
			}
		}

		public void Dispose()
		{
		}

		public void PutInt(int value) { Serialization.PutInt(value, bytes, ref offset, Space); }
		public int GetInt() { return Serialization.GetInt(bytes, ref offset, Space); }

		public void PutBool(bool value) { Serialization.PutBool(value, bytes, ref offset, Space); }
		public bool GetBool() { return Serialization.GetBool(bytes, ref offset, Space); }

		public void PutByte(byte value) { Serialization.PutByte(value, bytes, ref offset, Space); }
		public byte GetByte() { return Serialization.GetByte(bytes, ref offset, Space); }

		public void PutFloat(float value) { Serialization.PutFloat(value, bytes, ref offset, Space); }
		public float GetFloat() { return Serialization.GetFloat(bytes, ref offset, Space); }

		public void PutULong(ulong value) { Serialization.PutULong(value, bytes, ref offset, Space); }
		public ulong GetULong() { return Serialization.GetULong(bytes, ref offset, Space); }

		public void PutString(string value) { Serialization.PutString(value, bytes, ref offset, Space); }
		public string GetString() { return Serialization.GetString(bytes, ref offset, Space); }

		public void PutByteArray(byte[] value) { Serialization.PutByteArray(value, bytes, ref offset, Space); }
		public byte[] GetByteArray() { return Serialization.GetByteArray(bytes, ref offset, Space); }

		/// <summary>
		/// Reads the length of the byte array ahead without moving the stream.
		/// </summary>
		public int PeekByteArrayLength()
		{
			int peek = offset;
			return Serialization.PeekByteArrayLength(bytes, ref peek, Space);
		}

		public void PutVector3(Vector3 value) { Serialization.PutVector3(value, bytes, ref offset, Space); }
		public Vector3 GetVector3() { return Serialization.GetVector3(bytes, ref offset, Space); }

		public void PutQuaternion(Quaternion value) { Serialization.PutQuaternion(value, bytes, ref offset, Space); }
		public Quaternion GetQuaternion() { return Serialization.GetQuaternion(bytes, ref offset, Space); }

		/// <summary>
		/// Enums go by name (see Serialization.StorageSpaceEnum).
		/// </summary>
		public void PutEnum<EnumType>(EnumType value)
		{
			PutString(value.ToString());
		}

		public EnumType GetEnum<EnumType>()
		{
			return (EnumType)Enum.Parse(typeof(EnumType), GetString());
		}

		/// <summary>
		/// An element count, then each item, each preceded by its type's FullName when dynamicType
		/// is set (see Serialization.StorageSpaceArray). A null array is written as empty.
		/// </summary>
		public void PutArray<ItemType>(ItemType[] list, bool dynamicType) where ItemType : ISaveable
		{
			PutArrayNew(list, dynamicType);
		}

		public void PutArrayNew<ItemType>(ICollection<ItemType> list, bool dynamicType) where ItemType : ISaveable
		{
			PutInt((list == null) ? 0 : list.Count);
			if (list == null)
			{
				return;
			}
			foreach (ItemType item in list)
			{
				if (dynamicType)
				{
					PutString(item.GetType().FullName);
				}
				item.Save(this);
			}
		}

		/// <summary>
		/// Reads an array written by PutArray without type names.
		/// </summary>
		public ItemType[] GetUniformArray<ItemType>() where ItemType : ISaveable, new()
		{
			ItemType[] array = new ItemType[GetInt()];
			for (int i = 0; i < array.Length; i++)
			{
				ItemType item = new ItemType();
				item.Load(this);
				array[i] = item;
			}
			return array;
		}

		/// <summary>
		/// Reads an array written by PutArray with type names, creating each item by its type.
		/// </summary>
		public ItemType[] GetDynamicArray<ItemType>() where ItemType : ISaveable
		{
			ItemType[] array = new ItemType[GetInt()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = GetDynamicType<ItemType>();
			}
			return array;
		}

		/// <summary>
		/// Reads an array written by PutArray with type names into the items that already exist,
		/// in order. Items beyond the existing ones are read into new objects and dropped.
		/// </summary>
		public void GetDynamicArrayFake<ItemType>(ItemType[] existing) where ItemType : ISaveable
		{
			int count = GetInt();
			for (int i = 0; i < count; i++)
			{
				if (existing != null && i < existing.Length && existing[i] != null)
				{
					GetString();
					existing[i].Load(this);
				}
				else
				{
					GetDynamicType<ItemType>();
				}
			}
		}

		/// <summary>
		/// Reads a type's FullName and then an item of that type.
		/// </summary>
		public ItemType GetDynamicType<ItemType>() where ItemType : ISaveable
		{
			string typeName = GetString();
			Type type = FindType(typeName);
			if (type == null || !typeof(ItemType).IsAssignableFrom(type))
			{
				throw new SerializationException("Unknown type: " + typeName);
			}
			ItemType item = (ItemType)Activator.CreateInstance(type, true);
			item.Load(this);
			return item;
		}

		private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		private static Type FindType(string fullName)
		{
			lock (typeCache)
			{
				Type type;
				if (!typeCache.TryGetValue(fullName, out type))
				{
					type = Type.GetType(fullName);
					if (type == null)
					{
						foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
						{
							type = assembly.GetType(fullName);
							if (type != null)
							{
								break;
							}
						}
					}
					typeCache[fullName] = type;
				}
				return type;
			}
		}
	}
}
