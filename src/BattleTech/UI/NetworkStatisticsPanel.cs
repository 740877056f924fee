/*
 * Network statistics panel that holds text fields and format strings for bytes received, bytes
 * sent, resent messages and ping. Its only behaviour of its own is opening the network settings
 * menu when the "Network Settings" button is pressed.
 */
using ZENVORIA;
using UnityEngine;
using TMPro;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr( "uixPrfPanl_MP_networkStatistics" )]
    public class NetworkStatisticsPanel : UIModule
    {
        public TMProWrapper.LocalizableText bytesReceivedText;
        public TMProWrapper.LocalizableText bytesSentText;
        public TMProWrapper.LocalizableText messagesResentText;
        public TMProWrapper.LocalizableText pingText;

        /// <summary>
        /// Each format takes one value; for example, pingFormat with 42 gives "Ping: 42ms".
        /// </summary>
        public string bytesReceivedFormat = "Bytes Received: {0}";
        public string bytesSentFormat = "Bytes Sent: {0}";
        public string messagesResentFormat = "Messages Resent: {0}";
        public string pingFormat = "Ping: {0}ms";

        public override void Init()
        {
            base.Init();
        }

        protected override void Update()
        {
            base.Update();
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            if(button == "Network Settings")
            {
                LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<NetworkSettingsMenu>();
            }
        }
    }
}
