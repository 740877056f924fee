/*
 * Orders for active abilities carry the acting unit and its target under the ActiveAbility order
 * type, and each subclass names its ability; the sensor lock variant always returns SensorLock.
 */
using BattleTech;


public abstract class ActiveAbilityOrderInfo : OrderInfo
{
    public AbstractActor movingUnit;
    public ICombatant targetUnit;

    public ActiveAbilityOrderInfo(AbstractActor movingUnit,ICombatant targetUnit) : base(OrderType.ActiveAbility) {

        this.movingUnit = movingUnit;
        this.targetUnit = targetUnit;

    }

    /// <summary>
    /// Subclasses pick the concrete ability, since the order type alone is the same for every
    /// ability order.
    /// </summary>
    public abstract ActiveAbilityID GetActiveAbilityID();

}

public class SensorLockOrderInfo : ActiveAbilityOrderInfo
{
    public SensorLockOrderInfo(AbstractActor movingUnit, ICombatant targetUnit) : base(movingUnit, targetUnit) {
    }

    public override ActiveAbilityID GetActiveAbilityID()
    {
        return ActiveAbilityID.SensorLock;
    }

  
}
