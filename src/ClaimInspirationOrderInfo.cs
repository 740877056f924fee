/*
 * Order to claim inspiration, holding only the acting unit.
 */
using BattleTech;

public class ClaimInspirationOrderInfo : OrderInfo
{

    public AbstractActor movingUnit;

    public ClaimInspirationOrderInfo(AbstractActor movingUnit ) : base(OrderType.ClaimInspiration) {
        this.movingUnit = movingUnit;    
    }
}
