namespace BattleTech.BinkMedia
{
    /// <summary>Error codes a media player event carries.</summary>
    public enum ErrorCode
    {
        ErrorCode_NoError,
        ErrorCode_LoadFailed,
        ErrorCode_DecodeFailed
    }
}
