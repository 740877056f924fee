/*
 * Lets the serializer store Vector2, Vector3, Vector4 and Quaternion as up to four float
 * properties. Pack copies components according to the declared type, and Unpack reads back only
 * the components that type uses. A Vector2, for example, round-trips through X and Y, and Z and W
 * are never read for it.
 */
using System;
using System.Linq;
using UnityEngine;
using BattleTech.Serialization;
namespace BattleTech.Serialization.Factories
{
    [SerializableContract("VectorSerializationFactory")]
    public class VectorSerializationFactory : ISerializationFactory
    {
        [SerializableMember(SerializationTarget.All)]
        public float X { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public float Y { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public float Z { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public float W { get; set; }

        public void Pack(Type type, object instance)
        {
            // Each branch returns once its components are filled. Components the type lacks keep
            // their earlier values, which Unpack does not read for that type. A type not listed
            // here changes nothing.
            if (type == typeof(UnityEngine.Vector2))
            {
                Vector2 vector = (Vector2)instance;
                X = vector.x;
                Y = vector.y;
                return;
            }
            if (type == typeof(UnityEngine.Vector3))
            {
                Vector3 vector = (Vector3)instance;
                X = vector.x;
                Y = vector.y;
                Z = vector.z;
                return;
            }
            if (type == typeof(UnityEngine.Vector4))
            {
                Vector4 vector = (Vector4)instance;
                X = vector.x;
                Y = vector.y;
                Z = vector.z;
                W = vector.w;
                return;
            }
            // The Quaternion uses the Vector4 slots in x, y, z, w order, which is the argument
            // order of the constructor in Unpack.
            if (type == typeof(UnityEngine.Quaternion))
            {
                Quaternion quaternion = (Quaternion)instance;
                X = quaternion.x;
                Y = quaternion.y;
                Z = quaternion.z;
                W = quaternion.w;
                return;
            }
        }
        /// <summary>
        /// Returns null for any type not listed in HandlesTypes.
        /// </summary>
        public object Unpack(Type type)
        {
            if (type == typeof(UnityEngine.Vector2))
            {
                return new Vector2(X, Y);
            }
            if (type == typeof(UnityEngine.Vector3))
            {
                return new Vector3(X, Y, Z);
            }
            if (type == typeof(UnityEngine.Vector4))
            {
                return new Vector4(X, Y, Z, W);
            }
            if (type == typeof(UnityEngine.Quaternion))
            {
                // Components are restored exactly as stored, with no normalisation.
                return new Quaternion(X, Y, Z, W);
            }

            return null;
        }

        public System.Type[] HandlesTypes()
        {
            return new Type[] { typeof(UnityEngine.Vector2), typeof(UnityEngine.Vector3), typeof(UnityEngine.Vector4), typeof(UnityEngine.Quaternion) };
        }
    }
}
