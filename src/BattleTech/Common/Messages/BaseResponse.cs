using System.Collections.Generic;

namespace BattleTech.Common.Messages
{
    /// <summary>
    /// Result code a services response carries.
    /// </summary>
    public enum ResponseCode
    {
        None,
        Success,
        SuccessGetGames,
        Failure
    }

    /// <summary>
    /// Base of the services responses: a result code and the errors, if any.
    /// </summary>
    public class BaseResponse
    {
        public ResponseCode ResponseCode { get; set; }
        public List<string> Errors { get; set; } = new List<string>();

        public bool Success
        {
            get { return ResponseCode == ResponseCode.Success || ResponseCode == ResponseCode.SuccessGetGames; }
        }
    }
}
