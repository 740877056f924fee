/*
 * Defines two message-center messages that carry only a Success flag fixed at construction. Each
 * reports its own MessageCenterMessageType value, which is how receivers tell the two kinds apart.
 */
using System;

namespace BattleTech
{
    public class SimGameHeadless : MessageCenterMessage
    {
        /// <summary>
        /// The private setter means only the constructor sets the flag, so receivers can read it
        /// but not change it.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Always returns the SimGameHeadless member, so this class corresponds to exactly one
        /// message type.
        /// </summary>
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.SimGameHeadless;
            }
        }

        public SimGameHeadless(bool success)
        {
            this.Success = success;
        }

        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }
    }

    public class SimGameUXAttached : MessageCenterMessage
    {
        /// <summary>
        /// Set once by the constructor; receivers can only read it.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Always returns the SimGameUXAttached member, so this class is distinguished from
        /// SimGameHeadless by type.
        /// </summary>
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.SimGameUXAttached;
            }
        }

        public SimGameUXAttached(bool success)
        {
            this.Success = success;
        }

        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }
    }
}
