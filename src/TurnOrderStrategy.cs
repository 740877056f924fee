/// <summary>
/// Internal enum of turn-ordering strategies, usable only inside its own assembly.
/// </summary>
internal enum TurnOrderStrategy
{
    StaticUnitOrder,
    RandomOrder,
    FastestFirst,
    SlowestFirst,
    HighBVFirst,
    LowBVFirst,
    StaticOrderOrder,
    ClosestToEnemyFirst,
    FarthestFromEnemyFirst,
    UnitProvidedOrderPriorityOrder,
}
