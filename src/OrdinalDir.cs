/// <summary>
/// Order matters: stepping to the next member turns clockwise, with W wrapping back to NW.
/// </summary>
public enum OrdinalDir
{
    // Ordinal directions in clockwise order
    NW,

    N,

    NE,

    E,

    SE,

    S,

    SW,

    W
}
