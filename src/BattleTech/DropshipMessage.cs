/*
 * Declares three dropship messages: landed, unit drop-off and animation complete. Each passes its
 * dropship guid straight to DropshipMessage. They differ only in the MessageType they report and
 * the type they name in their JSON calls. None of them overrides sizing, saving or loading, so all
 * of that comes from DropshipMessage.
 */
using Localize;
using BattleTech;
using ZENVORIA.Util;
using Newtonsoft.Json;

namespace BattleTech
{
    public class DropshipLandedMessage : DropshipMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnDropshipLanded;
            }
        }

        public DropshipLandedMessage(string dropshipGuid) : base(dropshipGuid)
        {
        }

        /// <summary>
        /// Names DropshipLandedMessage as the type argument, so the generic call uses this class
        /// rather than DropshipMessage.
        /// </summary>
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<DropshipLandedMessage>(this);
        }

        /// <summary>
        /// Fills this existing instance from the JSON text instead of returning a new object.
        /// </summary>
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<DropshipLandedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<DropshipLandedMessage>(new DropshipLandedMessage("0"));
        }

    }

	public class DropshipDropoffUnitsMessage : DropshipMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnDropshipDropoffUnits;
			}
		}

		/// <summary>
		/// The guid is passed through unchanged; DropshipMessage decides how it is stored.
		/// </summary>
		public DropshipDropoffUnitsMessage(string dropshipGuid) : base(dropshipGuid)
		{
		}
		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<DropshipDropoffUnitsMessage>(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<DropshipDropoffUnitsMessage>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			// Like the other two templates here, the instance is built with the guid "0".
			return JSONSerializationUtility.ToJSON<DropshipDropoffUnitsMessage>(new DropshipDropoffUnitsMessage("0"));
		}
	}

	public class DropshipAnimationCompleteMessage : DropshipMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnDropshipAnimationComplete;
            }
        }

        public DropshipAnimationCompleteMessage(string dropshipGuid) : base(dropshipGuid)
        {
        }
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<DropshipAnimationCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<DropshipAnimationCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<DropshipAnimationCompleteMessage>(new DropshipAnimationCompleteMessage("0"));
        }
    }
}
