/*
 * Writes and reads primitive values, Unity vectors and quaternions, strings and byte arrays in a
 * caller-supplied byte array, each one prefixed by a one-byte type tag. Every Put method writes at
 * the given offset and advances it by ref. The matching Get checks the tag, throws
 * SerializationException when the tag is wrong or there is too little room, and advances the
 * offset by the same amount, so values must be read back in the order they were written. Composite
 * values are built from the scalar methods, and the StorageSpace helpers report sizes so callers
 * can allocate buffers up front. Float, double and string handling share static scratch buffers
 * guarded by one lock.
 */
using System;
using System.Text;
using UnityEngine;

namespace ZENVORIA.Util
{
	public static class Serialization
	{
		/// <summary>
		/// Single lock shared by every method that touches floatHelper, doubleHelper or
		/// stringBuilder, because those statics are reused across calls and threads.
		/// </summary>
		private static object lck = new object();

		/// <summary>
		/// One-element scratch array that lets Buffer.BlockCopy move the raw bytes of a float
		/// without allocating; its contents are only meaningful while lck is held.
		/// </summary>
		private static float[] floatHelper = new float[1];

		/// <summary>
		/// Eight-byte counterpart of floatHelper, used by PutDouble and GetDouble.
		/// </summary>
		private static double[] doubleHelper = new double[1];

		/// <summary>
		/// Reused by GetString to assemble characters; it is emptied at the start of each use,
		/// under lck.
		/// </summary>
		private static StringBuilder stringBuilder = new StringBuilder();

		/// <summary>
		/// Each size counts the one tag byte plus the payload, so a bool or byte takes 1 + 1 = 2
		/// bytes and an int takes 1 + 4 = 5.
		/// </summary>
		public static readonly int STORAGE_SPACE_BOOL = 2;
		public static readonly int STORAGE_SPACE_BYTE = 2;

		public static readonly int STORAGE_SPACE_SHORT = 3;
		public static readonly int STORAGE_SPACE_USHORT = 3;

		public static readonly int STORAGE_SPACE_INT = 5;
		public static readonly int STORAGE_SPACE_UINT = 5;
		
		public static readonly int STORAGE_SPACE_LONG = 9;
		public static readonly int STORAGE_SPACE_ULONG = 9;
		
		public static readonly int STORAGE_SPACE_FLOAT = 5;
		public static readonly int STORAGE_SPACE_DOUBLE = 9;
		/// <summary>
		/// Composite sizes: a Vector3 is its own tag plus three tagged floats, 1 + 3 × 5 = 16, and
		/// a quaternion is 1 + 4 × 5 = 21.
		/// </summary>
		public static readonly int STORAGE_SPACE_VECTOR3 = 16;
		public static readonly int STORAGE_SPACE_QUATERNION = 21;
		
		/// <summary>
		/// Tag written in front of every value. The numeric codes are part of the stored format, so
		/// changing or reusing one makes previously written data fail the tag check in the matching
		/// Get.
		/// </summary>
		private enum DataType
		{
			INT = 1, 
			UINT = 2,
			BOOL = 3,
			BYTE = 4,
			SHORT = 5,
			USHORT = 6,
			FLOAT = 7,
			LONG = 8,
			ULONG = 9,
			DOUBLE = 10,
			VECTOR3 = 11,
			QUATERNION = 12,
			STRING = 13,
			BYTEARRAY = 14
		};

		/// <summary>
		/// Signed 32bit int
		/// </summary>
		public static void PutInt(int value, byte[] bytes, ref int offset, int size = 0)
		{
			// A size of 0 means everything from offset to the end of the array; a non-zero size
			// lets the caller restrict the window. Every Put and Get here opens with this same
			// pattern.
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			// The check runs before any write, so on failure neither the bytes nor offset are
			// changed.
			if (STORAGE_SPACE_INT > size)
			{
				throw new SerializationException("Not enough space");
			}

			// Little-endian, lowest byte first: 0x12345678 is written as tag 1 followed by 78 56
			// 34 12.
			bytes[offset] = (byte)DataType.INT;
			bytes[1 + offset] = (byte) (value & 0xFF);
			bytes[2 + offset] = (byte) ((value & 0xFF00) >> 8);
			bytes[3 + offset] = (byte) ((value & 0xFF0000) >> 16);
			bytes[4 + offset] = (byte) ((value & 0xFF000000) >> 24);
			offset += STORAGE_SPACE_INT;
		}

		/// <summary>
		/// Signed 32bit int
		/// </summary>
		public static int GetInt(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_INT > size)
			{
				throw new SerializationException("Not enough space");
			}

			// The tag is read before the payload, and a wrong tag throws without advancing offset,
			// so the caller can retry another Get at the same position.
			DataType type = (DataType)bytes[offset];
			if (type != DataType.INT)
				throw new SerializationException("Unexpected type: " + type);

			// Reassembles the four little-endian bytes; the last shift moves byte 4 into the sign
			// bit, so FF FF FF FF gives -1.
			int val = bytes[offset + 1];
			val |= bytes[offset + 2] << 8;
			val |= bytes[offset + 3] << 16;
			val |= bytes[offset + 4] << 24;

			offset += STORAGE_SPACE_INT;
			return val;
		}

		/// <summary>
		/// unsigned 32bit int
		/// </summary>
		public static void PutUInt(uint value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_UINT > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte) DataType.UINT;
			bytes[1 + offset] = (byte) (value & 0xFF);
			bytes[2 + offset] = (byte) ((value & 0xFF00) >> 8);
			bytes[3 + offset] = (byte) ((value & 0xFF0000) >> 16);
			bytes[4 + offset] = (byte) ((value & 0xFF000000) >> 24);
			offset += STORAGE_SPACE_UINT;
		}

		/// <summary>
		/// unssigned 32bit int
		/// </summary>
		public static uint GetUInt(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_UINT > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.UINT)
				throw new SerializationException("Unexpected type: " + type);

			// The value is built as an int and the uint cast reinterprets it bit for bit, so FF FF
			// FF FF returns 4294967295 rather than -1.
			int val = bytes[offset + 1];
			val |= bytes[offset + 2] << 8;
			val |= bytes[offset + 3] << 16;
			val |= bytes[offset + 4] << 24;

			offset += STORAGE_SPACE_UINT;
			return (uint) val;
		}

		/// <summary>
		/// Bool uses single byte (wasteful but hey)
		/// </summary>
		public static void PutBool(bool value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_BOOL > size)
			{
				throw new SerializationException("Not enough space");
			}
			// The payload is exactly 0 or 1, matching what GetBool accepts.
			bytes[offset] = (byte)DataType.BOOL;
			if (value)
			{
				bytes[offset+1] = 1;
			}
			else
			{
				bytes[offset+1] = 0;
			}
			offset += STORAGE_SPACE_BOOL;
		}

		/// <summary>
		/// Get boolean value
		/// </summary>
		public static bool GetBool(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_BOOL > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.BOOL)
				throw new SerializationException("Unexpected type: " + type);

			bool value = false;
			// Only 1 means true and 0 means false; bytes 2 to 255 throw "Invalid data" and leave
			// offset where it was.
			if (bytes[offset+1] == 1)
			{
				value = true;
			}
			else if (bytes[offset+1] > 1)
			{
				throw new SerializationException("Invalid data");
			}
			offset += STORAGE_SPACE_BOOL;
			return value;
		}

		/// <summary>
		/// Byte unsigned 8bit int
		/// </summary>
		public static void PutByte(byte value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_BYTE > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte)DataType.BYTE;
			bytes[offset+1] = value;
			offset += STORAGE_SPACE_BYTE;
		}

		/// <summary>
		/// Get unsigned 8bit int
		/// </summary>
		public static byte GetByte(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_BYTE > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.BYTE)
				throw new SerializationException("Unexpected type: " + type);

			byte value = bytes[offset+1];
			offset += STORAGE_SPACE_BYTE;
			return value;
		}

		/// <summary>
		/// signed 16bit short
		/// </summary>
		public static void PutShort(short value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_SHORT > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte)DataType.SHORT;
			bytes[1 + offset] = (byte)(value & 0xFF);
			// The byte cast keeps only the low 8 bits of the shifted value, so -2 (0xFFFE) is
			// stored as FE FF.
			bytes[2 + offset] = (byte)(value >> 8);
			offset += STORAGE_SPACE_SHORT;
		}

		/// <summary>
		/// Get signed 16bit short
		/// </summary>
		public static short GetShort(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_SHORT > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.SHORT)
				throw new SerializationException("Unexpected type: " + type);

			// The short cast keeps the low 16 bits, which restores the sign: FE FF gives -2.
			short value = (short)(bytes[offset+1] | (bytes[offset+2] << 8));
			offset += STORAGE_SPACE_SHORT;
			return value;
		}

		/// <summary>
		/// unsigned 16bit short
		/// </summary>
		public static void PutUShort(ushort value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_USHORT > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte) DataType.USHORT;
			bytes[1 + offset] = (byte)(value & 0xFF);
			bytes[2 + offset] = (byte)(value >> 8);
			offset += STORAGE_SPACE_USHORT;
		}

		/// <summary>
		/// Get unsigned 16bit ushort
		/// </summary>
		public static ushort GetUShort(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_USHORT > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.USHORT)
				throw new SerializationException("Unexpected type: " + type);

			
			ushort value = (ushort)(bytes[offset+1] | (bytes[offset+2] << 8));
			offset += STORAGE_SPACE_USHORT;
			return value;
		}

		/// <summary>
		/// 32bit float
		/// </summary>
		public static void PutFloat(float value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_FLOAT > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte)DataType.FLOAT;
			// Copies the float's in-memory bytes with Buffer.BlockCopy, so their order follows the
			// machine rather than the explicit little-endian order used for the integers.
			lock (lck)
			{
				floatHelper[0] = value;
				Buffer.BlockCopy(floatHelper, 0, bytes, offset + 1, 4);
			}
			offset += STORAGE_SPACE_FLOAT;
		}

		/// <summary>
		/// 32bit float
		/// </summary>
		public static float GetFloat(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_FLOAT > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.FLOAT)
				throw new SerializationException("Unexpected type: " + type);

			// The offset is advanced and the value read inside the lock, because another thread
			// could overwrite floatHelper as soon as the lock is released.
			lock (lck)
			{
				Buffer.BlockCopy(bytes, offset + 1, floatHelper, 0, 4);
				offset += STORAGE_SPACE_FLOAT;
				return floatHelper[0];
			}
		}

		/// <summary>
		/// 64bit signed Int
		/// </summary>
		public static void PutLong(long value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_LONG > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte)DataType.LONG;
			bytes[1 + offset] = (byte) (value & 0xFF);
			bytes[2 + offset] = (byte) ((value & 0xFF00) >> 8);
			bytes[3 + offset] = (byte) ((value & 0xFF0000) >> 16);
			bytes[4 + offset] = (byte) ((value & 0xFF000000) >> 24);
			bytes[5 + offset] = (byte) ((value & 0xFF00000000) >> 32);
			bytes[6 + offset] = (byte) ((value & 0xFF0000000000) >> 40);
			bytes[7 + offset] = (byte) ((value & 0xFF000000000000) >> 48);
			// The top-byte mask is a ulong constant, so value is cast to ulong to combine with it;
			// the earlier masks fit in long.
			bytes[8 + offset] = (byte) (((ulong)value & 0xFF00000000000000) >> 56);
			offset += STORAGE_SPACE_LONG;
		}

		/// <summary>
		/// 64bit signed Int
		/// </summary>
		public static long GetLong(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_LONG > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.LONG)
				throw new SerializationException("Unexpected type: " + type);

			// Accumulates in ulong so each byte is widened before it is shifted; the final cast to
			// long reinterprets the bits and so restores negative values.
			ulong val = bytes[offset + 1];
			val |= (ulong)bytes[offset + 2] << 8;
			val |= (ulong)bytes[offset + 3] << 16;
			val |= (ulong)bytes[offset + 4] << 24;
			val |= (ulong)bytes[offset + 5] << 32;
			val |= (ulong)bytes[offset + 6] << 40;
			val |= (ulong)bytes[offset + 7] << 48;
			val |= (ulong)bytes[offset + 8] << 56;

			offset += STORAGE_SPACE_LONG;
			return (long) val;
		}

		/// <summary>
		/// 64bit unsigned Int
		/// </summary>
		public static void PutULong(ulong value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_ULONG > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte)DataType.ULONG;
			bytes[1 + offset] = (byte) (value & 0xFF);
			bytes[2 + offset] = (byte) ((value & 0xFF00) >> 8);
			bytes[3 + offset] = (byte) ((value & 0xFF0000) >> 16);
			bytes[4 + offset] = (byte) ((value & 0xFF000000) >> 24);
			bytes[5 + offset] = (byte) ((value & 0xFF00000000) >> 32);
			bytes[6 + offset] = (byte) ((value & 0xFF0000000000) >> 40);
			bytes[7 + offset] = (byte) ((value & 0xFF000000000000) >> 48);
			bytes[8 + offset] = (byte) ((value & 0xFF00000000000000) >> 56);
			offset += STORAGE_SPACE_ULONG;
		}

		/// <summary>
		/// 64bit unsigned Int
		/// </summary>
		public static ulong GetULong(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_ULONG > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.ULONG)
				throw new SerializationException("Unexpected type: " + type);

			ulong val = bytes[offset + 1];
			val |= (ulong)bytes[offset + 2] << 8;
			val |= (ulong)bytes[offset + 3] << 16;
			val |= (ulong)bytes[offset + 4] << 24;
			val |= (ulong)bytes[offset + 5] << 32;
			val |= (ulong)bytes[offset + 6] << 40;
			val |= (ulong)bytes[offset + 7] << 48;
			val |= (ulong)bytes[offset + 8] << 56;
			
			offset += STORAGE_SPACE_ULONG;
			return val;
		}


		/// <summary>
		/// 64bit float
		/// </summary>
		public static void PutDouble(double value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_DOUBLE > size)
			{
				throw new SerializationException("Not enough space");
			}

			// Same machine-order copy as PutFloat, eight bytes under the shared lock.
			bytes[offset] = (byte)DataType.DOUBLE;
			lock (lck)
			{
				doubleHelper[0] = value;
				Buffer.BlockCopy(doubleHelper, 0, bytes, offset + 1, 8);
			}
			offset += STORAGE_SPACE_DOUBLE;
		}

		/// <summary>
		/// 64bit float
		/// </summary>
		public static double GetDouble(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_DOUBLE > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.DOUBLE)
				throw new SerializationException("Unexpected type: " + type);

			lock (lck)
			{
				Buffer.BlockCopy(bytes, offset + 1, doubleHelper, 0, 8);
				offset += STORAGE_SPACE_DOUBLE;
				return doubleHelper[0];
			}
		}

		/// <summary>
		/// 3 x 32bit float
		/// </summary>
		public static void PutVector3(Vector3 vector, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_VECTOR3 > size)
			{
				throw new SerializationException("Not enough space");
			}

			// The VECTOR3 tag is followed by three complete float records, each carrying its own
			// FLOAT tag, for 1 + 3 × 5 = 16 bytes.
			bytes[offset] = (byte)DataType.VECTOR3;
			// The nested PutFloat calls pass no size, so each one works out its room from the end
			// of the array rather than from this method's size window.
			++offset;
			PutFloat(vector.x, bytes, ref offset);
			PutFloat(vector.y, bytes, ref offset);
			PutFloat(vector.z, bytes, ref offset);
		}

		/// <summary>
		/// 3 x 32bit float
		/// </summary>
		public static Vector3 GetVector3(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_VECTOR3 > size)
			{
				throw new SerializationException("Not enough space");
			}

			// Only the outer tag is checked here; each nested GetFloat checks its own FLOAT tag.
			DataType type = (DataType)bytes[offset];
			if (type != DataType.VECTOR3)
				throw new SerializationException("Unexpected type: " + type);

			Vector3 vector = Vector3.zero;
			
			// Skips the VECTOR3 tag. If a later component read throws, offset has already moved
			// past the components read before it.
			++offset;
			float x = GetFloat(bytes, ref offset);
			float y = GetFloat(bytes, ref offset);
			float z = GetFloat(bytes, ref offset);
			vector.Set(x, y, z);

			return vector;
		}

		/// <summary>
		/// 4 x 32bit float
		/// </summary>
		public static void PutQuaternion(Quaternion quat, byte[] bytes,	ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_QUATERNION > size)
			{
				throw new SerializationException("Not enough space");
			}

			// Components are written in x, y, z, w order, and GetQuaternion reads them back in the
			// same order.
			bytes[offset] = (byte)DataType.QUATERNION;
			++offset;
			PutFloat(quat.x, bytes, ref offset);
			PutFloat(quat.y, bytes, ref offset);
			PutFloat(quat.z, bytes, ref offset);
			PutFloat(quat.w, bytes, ref offset);
		}

		/// <summary>
		/// 4 x 32bit float
		/// </summary>
		public static Quaternion GetQuaternion(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_QUATERNION > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.QUATERNION)
				throw new SerializationException("Unexpected type: " + type);

			Quaternion quat = Quaternion.identity;
			
			++offset;
			float x = GetFloat(bytes, ref offset);
			float y = GetFloat(bytes, ref offset);
			float z = GetFloat(bytes, ref offset);
			float w = GetFloat(bytes, ref offset);
			quat.Set(x, y, z, w);

			return quat;
		}

		/// <summary>
		/// Prefix with length in the form of 4byte int (4294967296)
		/// then 2 bytes for each character.
		/// Zero length allowed (null string is converted to empty string)
		/// </summary>
		public static void PutString(string value, byte[] bytes, ref int offset, int size = 0)
		{
			// Null is stored as an empty string, so a null written here reads back as "".
			if (value == null)
			{
				value = string.Empty;
			}
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			// StorageSpaceString covers the tag, the length record and 2 bytes per char; "hi"
			// needs 1 + 5 + 2 × 2 = 10.
			if (StorageSpaceString(value) > size)
			{
				throw new SerializationException("Not enough space");
			}

			bytes[offset] = (byte)DataType.STRING;
			++offset;
			// The length is written as a full INT record with its own tag and counts UTF-16 code
			// units, not bytes.
			PutInt(value.Length, bytes, ref offset);
			for (int i = 0; i < value.Length; ++i)
			{
				// Characters carry no tag, only two little-endian bytes each, written by
				// PutStringChar.
				PutStringChar(value[i], bytes, ref offset);
			}
		}

		/// <summary>
		/// Prefix with size of the array in the form of 4byte int 
		/// then item in array follows.
		/// Zero length allowed 
		/// </summary>
		public static void PutByteArray(byte[] value, byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			// A null value throws when StorageSpaceByteArray reads s.Length; unlike PutString,
			// null is not replaced with an empty value here.
			if (StorageSpaceByteArray(value) > size)
			{
				throw new SerializationException("Not enough space" + size);
			}

			bytes[offset] = (byte)DataType.BYTEARRAY;
			++offset;
			// Unlike string characters, each element is written as a tagged BYTE record and so
			// takes 2 bytes; [7, 8] uses 1 + 5 + 2 × 2 = 10.
			PutInt(value.Length, bytes, ref offset);
			for (int i = 0; i < value.Length; ++i)
			{
				PutByte(value[i], bytes, ref offset);
			}
		}
		/// <summary>
		/// Interpret prefixed length the form of 4byte int (4294967296)
		/// then (2 bytes times length) for each character
		/// Zero length allowed, but will always return an instance of empty string.
		/// </summary>
		public static string GetString(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			// This first check only ensures room for the tag and the length record; the element
			// count is checked after the length is read.
			if (STORAGE_SPACE_INT + 1 > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.STRING)
				throw new SerializationException("Unexpected type: " + type);

			++offset;
			// GetInt expects its own INT tag at this position, matching how PutString wrote the
			// length.
			int length = GetInt(bytes, ref offset);
			if (length < 0)
			{
				throw new SerializationException("invalid string length");
			}
			if (STORAGE_SPACE_INT + length * 2 > size)
			{
				throw new SerializationException("Not enough space");
			}

			// Empty strings return before the shared builder is touched, with offset already past
			// the 6-byte header.
			if (length == 0)
			{
				return "";
			}

			string s = null;
			// The shared builder is cleared and filled under the lock so that concurrent readers
			// cannot interleave characters.
			lock (lck)
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Remove(0, stringBuilder.Length);
				}
				for (int i = 0; i != length; i++)
				{
					// Each code unit is cast straight to char, so surrogate pairs are rebuilt one
					// unit at a time.
					ushort c = GetStringChar(bytes, ref offset);
					stringBuilder.Append((char) c);
				}
				s = stringBuilder.ToString();
			}
			return s;
		}

		/// <summary>
		/// Interpret prefixed length the form of 4byte int (4294967296)
		/// then (item times length)
		/// Zero length allowed. Always returns an instance.
		/// </summary>
		public static byte[] GetByteArray(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_INT + 1 > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.BYTEARRAY)
				throw new SerializationException("Unexpected type: " + type);

			++offset;
			int length = GetInt(bytes, ref offset);
			if (length < 0)
			{
				throw new SerializationException("invalid byte array length");
			}
			if (STORAGE_SPACE_INT + length > size)
			{
				throw new SerializationException("Not enough space");
			}
			// Allocated before the zero check, so a length of 0 returns an empty array, not null.
			byte[] byteArray = new byte[length];
			if (length == 0)
			{
				return byteArray;
			}
			lock (lck)
			{
				for (int i = 0; i != length; i++)
				{
					// Each element is read through GetByte, so every element must carry its BYTE
					// tag or the read throws partway through the array.
					byte b = GetByte(bytes, ref offset);
					byteArray[i] = b;
				}
			}
			return byteArray;
		}

		/// <summary>
		/// Call before calling GetByteArray to see how many bytes the array is, without
		/// having to decompress.
		/// </summary>
		public static int PeekByteArrayLength(byte[] bytes, ref int offset, int size = 0)
		{
			if (size == 0)
			{
				size = bytes.Length - offset;
			}
			if (STORAGE_SPACE_INT + 1 > size)
			{
				throw new SerializationException("Not enough space");
			}

			DataType type = (DataType)bytes[offset];
			if (type != DataType.BYTEARRAY)
				throw new SerializationException("Unexpected type: " + type);

			// This leaves offset 6 bytes further on, past the tag and the length record; to call
			// GetByteArray afterwards the caller must restore the offset it had before the peek.
			++offset;
			int length = GetInt(bytes, ref offset);
			if (length < 0)
			{
				throw new SerializationException("invalid byte array length");
			}
            
			return length;
		}

		/// <summary>
		/// Untagged two-byte little-endian writer for string characters. It does no bounds check
		/// and depends on the size check PutString makes up front.
		/// </summary>
		private static void PutStringChar(ushort value, byte[] bytes, ref int offset)
		{
			bytes[offset] = (byte)(value & 0xFF);
			bytes[1 + offset] = (byte)(value >> 8);
			offset += 2;
		}
		/// <summary>
		/// Reverse of PutStringChar; it reads two bytes with no tag and no bounds check.
		/// </summary>
		private static ushort GetStringChar(byte[] bytes, ref int offset)
		{
			ushort val = (ushort)(bytes[offset] | (bytes[offset+1] << 8));
			offset += 2;
			return val;
		}

		public static int StorageSpaceString(string s)
		{
			if (s == null)
			{
				s = string.Empty;
			}
			// Tag byte, INT length record, then 2 bytes per UTF-16 unit; null counts as empty,
			// giving 6.
			return 1 + STORAGE_SPACE_INT + s.Length * 2;
		}

		public static int StorageSpaceByteArray(byte[] s)
		{
			// Throws NullReferenceException for a null array, because s.Length is read directly.
			return StorageSpaceByteArray(s.Length);
		}

		/// <summary>
		/// Gives the size from an element count, so it can be used before the array exists; 3
		/// elements need 1 + 5 + 3 × 2 = 12.
		/// </summary>
		public static int StorageSpaceByteArray(int arrayLength)
		{
			//One is for the one byte type describing this byte array
			//All except the first byte in each item is actual data.
			return 1 + STORAGE_SPACE_INT + arrayLength * Serialization.STORAGE_SPACE_BYTE;
		}

		/// <summary>
		/// Sized as the string of the value's ToString name; a value named "Red" takes 1 + 5 + 3 ×
		/// 2 = 12 bytes.
		/// </summary>
		public static int StorageSpaceEnum<EnumType>(EnumType enumValue)
		{
			return StorageSpaceString(enumValue.ToString());
		}

		/// <summary>
		/// Adds the string holding the item's runtime type full name to the item's own Size(); the
		/// leading 0 adds nothing.
		/// </summary>
		public static int StorageSpaceDynamicType<ItemType>(ItemType item) where ItemType : ISaveable
		{
			return 0 + StorageSpaceString(item.GetType().FullName) + item.Size();
		}

		public static int StorageSpaceArray<ItemType>(ItemType[] list, bool dynamicType) where ItemType : ISaveable
		{
			// Starts with one INT record for the element count, so a null list still counts 5
			// bytes. With dynamicType each element also adds the size of its runtime type name
			// string.
			int storageSize = STORAGE_SPACE_INT;
			if (list != null)
			{
				for (int i = 0; i < list.Length; i++)
				{
					if (dynamicType)
					{
						storageSize += StorageSpaceString(list[i].GetType().FullName);
					}
					storageSize += list[i].Size();
				}
			}
			return storageSize;
		}

		/// <summary>
		/// Same sum as StorageSpaceArray, but taken over any ICollection, so lists and sets can be
		/// sized without first copying them to an array.
		/// </summary>
		public static int StorageSpaceArrayNew<ItemType>(System.Collections.Generic.ICollection<ItemType> list, bool dynamicType) where ItemType : ISaveable
		{
			int storageSize = STORAGE_SPACE_INT; // array size info
			if (list != null)
			{
				foreach (ItemType item in list)
				{
					if (dynamicType)
					{
						// type size
						storageSize += StorageSpaceString(item.GetType().FullName);
					}

					// item size
					storageSize += item.Size(); 
				}
			}

			return storageSize;
		}
	}
}
