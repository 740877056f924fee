/// <summary>
/// Values are implicit after the zero, so inserting a member shifts every later number.
/// </summary>
public enum MultiPositionType
{
    /// <summary>
    ///     One Position Available.
    /// </summary>
    MultiPositionType_SingleSource = 0,

    /// <summary>
    ///     Multi-Source
    /// </summary>
    MultiPositionType_MultiSources,

    /// <summary>
    ///     Multi-Direction
    /// </summary>
    MultiPositionType_MultiDirections
}
