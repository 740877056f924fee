/*
 * Carries the outcome of deserializing one object: a success flag, the instance, references
 * already resolved by ID, and references still requested.
 */
using System.Collections.Generic;

namespace BattleTech.Serialization.Models
{
    public struct DeserializedClassResult
    {
        public bool Success { get; set; }

        public object Instance { get; set; }

        public Dictionary<uint, object> DeserializedReferences { get; set; }

        public List<ReferenceRequiredRequest> ReferenceRequests { get; set; }

        /// <summary>
        /// Leaves Instance and DeserializedReferences unset (null); a null request list becomes an
        /// empty list so callers can iterate it.
        /// </summary>
        public static DeserializedClassResult CreateSuccess(List<ReferenceRequiredRequest> newRequests = null)
        {
            return new DeserializedClassResult {
                Success = true,
                ReferenceRequests = newRequests ?? new List<ReferenceRequiredRequest>()
            };
        }
    }
}
