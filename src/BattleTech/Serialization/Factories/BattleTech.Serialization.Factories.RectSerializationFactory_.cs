/*
 * Lets the serializer store UnityEngine.Rect as four float properties. Pack copies a Rect's
 * position and size into X, Y, Width and Height, and Unpack builds a new Rect from them.
 */
using System;
using System.Linq;
using UnityEngine;
using BattleTech.Serialization;
namespace BattleTech.Serialization.Factories
{
    [SerializableContract("RectSerializationFactory ")]
    public class RectSerializationFactory : ISerializationFactory
    {
        [SerializableMember(SerializationTarget.All)]
        public float X { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public float Y { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public float Width { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public float Height { get; set; }

        /// <summary>
        /// For any type other than Rect, the properties are left unchanged.
        /// </summary>
        public void Pack(Type type, object instance)
        {
            if (type == typeof(UnityEngine.Rect))
            {
                Rect rect = (Rect)instance;
                X = rect.x;
                Y = rect.y;
                Width = rect.width;
                Height = rect.height;
            }
        }
        public object Unpack(Type type)
        {
            // Returns null for any other type, matching HandlesTypes, which lists only Rect.
            if (type == typeof(UnityEngine.Rect))
            {
                return new Rect(X, Y, Width, Height);
            }

            return null;
        }

        public System.Type[] HandlesTypes()
        {
            return new Type[] { typeof(UnityEngine.Rect) };
        }
    }
}
