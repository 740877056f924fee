/*
 * LoadTypes takes types, and GenerateContracts and GenerateContract build DataContracts; each can
 * take existing contracts, which default to null.
 */
using System;
using System.Collections.Generic;
using BattleTech.Serialization.Models;

namespace BattleTech.Serialization
{
	public interface IDataContractGenerator
	{
		void LoadTypes(params Type[] types);

		List<DataContract> GenerateContracts(List<DataContract> existingContracts = null);

		DataContract GenerateContract(Type type, DataContract existingContract = null);
	}
}
