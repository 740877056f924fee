/*
 * Describes an attack order against one target: the weapons to fire, melee and death-from-above
 * flags, the position to attack from and whether to vent first. The called-shot subclass adds an
 * armor location, stored as its integer value, and a morale flag under its own order type.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using UnityEngine;

public class AttackOrderInfo : OrderInfo {
	public bool IsMelee;
	public bool IsDeathFromAbove;
	public List<Weapon> Weapons;

	public Vector3 AttackFromLocation;
	public ICombatant TargetUnit;

	public bool VentFirst;

	public AttackOrderInfo(ICombatant targetUnit, OrderType orderType)
		: base(orderType) {
		this.TargetUnit = targetUnit;
		this.Weapons = new List<Weapon>();
		this.IsMelee = false;
		this.IsDeathFromAbove = false;
		this.VentFirst = false;
	}

	public AttackOrderInfo(ICombatant targetUnit)
		: this(targetUnit, OrderType.Attack) {
	}

	/// <summary>
	/// The chained constructors first set both flags to false; this body then overwrites them with
	/// the requested values.
	/// </summary>
	public AttackOrderInfo(AbstractActor targetUnit, bool isMelee, bool isDeathFromAbove)
		: this(targetUnit) {
		this.IsMelee = isMelee;
		this.IsDeathFromAbove = isDeathFromAbove;
	}

	/// <summary>
	/// A weapon already in the list is skipped, so each weapon appears at most once however often
	/// it is added.
	/// </summary>
	public void AddWeapon(Weapon weapon) {
		if (!this.Weapons.Contains(weapon)) {
			this.Weapons.Add(weapon);
		}
	}
}

public class CalledShotAttackOrderInfo : AttackOrderInfo {
	public readonly int TargetLocation;
	public readonly bool IsMoraleAttack;

	public CalledShotAttackOrderInfo(ICombatant targetUnit, ArmorLocation loc, bool isMoraleAttack)
		: base(targetUnit, OrderType.CalledShotAttack) {
		this.TargetLocation = (int)loc;
		this.IsMoraleAttack = isMoraleAttack;
	}
}
