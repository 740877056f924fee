/*
 * Upgrade hook that takes a property name, target Type, instance, DataObjectWalker and setter
 * delegate, and returns a bool.
 */
using System;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Utility;

namespace BattleTech.Serialization.Factories
{
	public interface IUpgradeFactory
	{
		bool HandleUpgrade(string propertyName, Type toType, object instance, DataObjectWalker dataObjectWalker, DataContractFieldPair.SetterMethod instanceSetter);
	}
}
