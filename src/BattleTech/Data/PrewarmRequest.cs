/*
 * Describes one prewarm request read from JSON: a resource type, a resource id and a cache count.
 * The id "All" marks a request for every resource of the type; that flag is computed from the id
 * in the constructor, after FromJSON, or lazily on first read.
 */
namespace BattleTech.Data
{
    using fastJSON;
    using ZENVORIA.Util;

    /// <summary>
    /// Contains all the data for a prewarm request.
    /// </summary>
    public class PrewarmRequest : IJsonTemplated
    {
        // JSON Tokens
        public const string PREWARM_ALL_OF_TYPE = "All";

        /// <summary>
        /// Null until first computed; kept out of JSON so it is always derived from ResourceID.
        /// </summary>
        [JsonIgnore] private bool? _prewarmAllOfType;


        // Constructor
        public PrewarmRequest() { }

        public PrewarmRequest(BattleTechResourceType resourceType, string resourceID)
        {
            this.ResourceType = resourceType;
            this.ResourceID = resourceID;

            this.SetAllOfType();
        }

        // Properties
        public BattleTechResourceType ResourceType { get; private set; }
        public string ResourceID { get; private set; }
        public int CacheCount { get; set; }

        [JsonIgnore]
        public bool PrewarmAllOfType
        {
            get
            {
                if (!this._prewarmAllOfType.HasValue)
                {
                    this.SetAllOfType();
                }

                return this._prewarmAllOfType.Value;
            }
        }

        // Methods
        public void OverrideResourceID(string resourceID)
        {
            // Replaces the id only for all-of-type requests, and the flag is not recomputed, so
            // after overriding "All" with a concrete id the request still reports PrewarmAllOfType
            // and accepts later overrides.
            if (this.PrewarmAllOfType)
            {
                this.ResourceID = resourceID;
            }
        }

        private void SetAllOfType()
        {
            this._prewarmAllOfType = this.ResourceID == PREWARM_ALL_OF_TYPE;
        }

        public override string ToString()
        {
            return $"PrewarmRequest: {this.ResourceType}::{this.ResourceID}";
        }

        // IJsonTemplated

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
            // Recomputes the flag because a value computed before deserialization would reflect
            // the old id.
            this.SetAllOfType();
        }

        public string GenerateJSONTemplate()
        {
            // The template is a default instance: null ResourceID, zero CacheCount and the zero
            // value of BattleTechResourceType.
            return JSONSerializationUtility.ToJSON(new PrewarmRequest());
        }
    }
}
