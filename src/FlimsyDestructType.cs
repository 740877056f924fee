/// <summary>
/// What a flimsy destructible is made of and how big it is; picks its break sound and debris.
/// </summary>
public enum FlimsyDestructType
{
    smallGlass,
    mediumGlass,
    largeGlass,
    smallMetal,
    mediumMetal,
    largeMetal,
    smallStone,
    mediumStone,
    largeStone,
    smallMixed,
    mediumMixed,
    largeMixed,
    smallFence,
    mediumFence,
    largeFence,
    smallRadiotower,
    mediumRadiotower,
    largeRadiotower,
    smallVehicle,
    mediumVehicle,
    largeVehicle,
    electronic,
    lightPole,
    vehicleFiery
}
