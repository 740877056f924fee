/*
 * Field attribute that sets orderArray from MessageTypes_Order.DefaultMessageOrder_Enum when
 * constructed, for editor property drawing code.
 */
using System;
using UnityEngine;

namespace BattleTech {

    [AttributeUsage(AttributeTargets.Field)]
    public class MessageTypeEnumOrder : PropertyAttribute {

        public readonly int[] orderArray;

        public MessageTypeEnumOrder() {
            orderArray = MessageTypes_Order.DefaultMessageOrder_Enum;
        }
    }
}
