/*
 * Carries an active-probe order, tagged OrderType.ActiveProbe, naming the acting unit and the
 * combatants it probes.
 */
using System.Collections.Generic;
using BattleTech;
using UnityEngine;

public class ActiveProbeOrderInfo : OrderInfo {
	public AbstractActor MovingUnit;
	public List<ICombatant> Targets;

	public ActiveProbeOrderInfo(AbstractActor movingUnit, List<ICombatant> targets) : base(OrderType.ActiveProbe) {
		this.MovingUnit = movingUnit;
		this.Targets = targets;
	}

}
