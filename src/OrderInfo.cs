/*
 * Order records holding a priority and a fixed order type, with movement orders deriving their
 * type from their flags instead.
 */
using System;
using BattleTech;
using UnityEngine;

public class OrderInfo
{
    public float priority;

    OrderType orderTypeBacking;
    public virtual OrderType OrderType { get { return orderTypeBacking; } }

    public OrderInfo(OrderType orderType)
    {
        orderTypeBacking = orderType;
    }

    public override string ToString()
    {
        // Reads the virtual property, so a movement order prints its derived type rather than the
        // stored one.
        return String.Format("Order: {0} Type: {1}", this.GetType(), this.OrderType);
    }
}

public class MovementOrderInfo : OrderInfo
{
    public Vector3 Destination;
    public Vector3 LookAt;
    public bool IsSprinting;
    public bool IsJumping;
    public bool IsReverse;
    public bool IsMelee;

    public MovementOrderInfo(Vector3 destination, Vector3 lookAt) : base(OrderType.Undefined)
    {
        Destination = destination;
        LookAt = lookAt;
    }

    /// <summary>
    /// The Undefined passed to the base is never reported: sprinting wins over jumping, so both
    /// flags set gives SprintMove, and neither gives Move.
    /// </summary>
    public override OrderType OrderType
    {
        get
        {
            if (this.IsSprinting)
            {
                return OrderType.SprintMove;
            }
            else if (this.IsJumping)
            {
                return OrderType.JumpMove;
            }
            else
            {
                return OrderType.Move;
            }
        }
    }
}
