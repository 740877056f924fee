/*
 * Defines the message announcing that a region was updated. The constructor passes the region GUID
 * as both arguments to the region message base. It adds no data of its own and goes to and from
 * JSON through the shared utility, with a template built from the GUID "0".
 */
namespace BattleTech
{
    public class RegionUpdated : RegionMessageBase
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnRegionUpdated;
            }
        }

        public RegionUpdated(string regionGUID)
            : base(regionGUID, regionGUID)
        {
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<RegionUpdated>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<RegionUpdated>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<RegionUpdated>(new RegionUpdated("0"));
        }

    }
}
