/*
 * Base class for protobuf serialization that lets subclasses test whether a field pair's
 * data-object member is a RepeatedField<T>.
 */
using System.ComponentModel.Design;
using BattleTech.Serialization.Handlers;
using BattleTech.Serialization.Models;
using Google.Protobuf.Collections;
using UnityEngine;
using Vexe.Extensions;
namespace BattleTech.Serialization.Utility {
    public abstract class ProtobufBaseSerialization {

        protected bool IsRepeatedField(DataContractFieldPair fieldPair) {
            return fieldPair.ContractMemberType.IsGenericType && fieldPair.ContractMemberType.GetGenericTypeDefinition() == typeof(RepeatedField<>);
        }
    }
}
