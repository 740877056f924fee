/*
 * Carries an end-of-career score and an ironman flag as a message-center event, with JSON
 * conversion handled by the shared serialization utility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class CareerModeCompleteMessage : MessageCenterMessage
    {
        public float CareerScore;
        public bool IsIronman;

        /// <summary>
        /// The ironman flag defaults to false, so callers that pass only a score report a career
        /// that is not ironman.
        /// </summary>
        public CareerModeCompleteMessage(float careerScore, bool isIronMan = false)
        {
            this.CareerScore = careerScore;
            this.IsIronman = isIronMan;
        }

        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnCareerModeComplete; } }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<CareerModeCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<CareerModeCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is built from a zero score and a false flag, giving the JSON shape with
            // default values.
            return JSONSerializationUtility.ToJSON<CareerModeCompleteMessage>(new CareerModeCompleteMessage(0F, false));
        }
    }
}
