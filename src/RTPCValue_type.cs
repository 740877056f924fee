/// <summary>
/// Enumerates RTPC value kinds, starting from RTPCValue_Default at zero.
/// </summary>
public enum RTPCValue_type
{
    RTPCValue_Default = 0,
    RTPCValue_Global,
    RTPCValue_GameObject,
    RTPCValue_PlayingID,
    RTPCValue_Unavailable
}
