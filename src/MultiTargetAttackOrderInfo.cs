/*
 * Bundles several attack orders under one MultiTargetAttack order; AddAttack appends sub-orders in
 * call order with no duplicate check.
 */
using System.Collections.Generic;
using BattleTech;

public class MultiTargetAttackOrderInfo : OrderInfo
{
    public List<AttackOrderInfo> SubTargetOrders;

    public MultiTargetAttackOrderInfo() : base(OrderType.MultiTargetAttack) {
        SubTargetOrders = new List<AttackOrderInfo>();
    }

    public void AddAttack(AttackOrderInfo subTargetOrder) {
        SubTargetOrders.Add(subTargetOrder);
    }


}
