/*
 * Network settings panel that routes its packet drop and packet duplicate sliders and its minimum
 * latency field into ValueChanged, with a label for each control. Init enables the panel only
 * while the connection controller reports a connection, and it always shows a warning popup over a
 * faded backdrop. The Close button pools the panel.
 */
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr( "uixPrfPanl_MP_netSettings" )]
    public class NetworkSettingsMenu : UIModule
    {
        [SerializeField] private DebugSlider packetDropSlider;
        [SerializeField] private DebugSlider packetDupeSlider;
        [SerializeField] private TMProWrapper.ZENVORIA_InputField minimumLatencyField;

        void Awake()
        {
            // Each control is optional; a missing slider or field is skipped rather than wired up.
            if(this.packetDropSlider != null)
                packetDropSlider.onValueChanged.AddListener((value) => { this.ValueChanged("Packet Drop", value); });
            if (this.packetDupeSlider != null)
                packetDupeSlider.onValueChanged.AddListener((value) => { this.ValueChanged("Packet Dupe", value); });

            if( this.minimumLatencyField != null )
            {
                minimumLatencyField.onValueChanged.AddListener( ( value ) =>
                {
                    float result;
                    // Text that does not parse as a float, such as an empty or partly typed field,
                    // is ignored.
                    if( !float.TryParse( value, out result ) )
                        return;
                    ValueChanged( "Minimum Latency", result );
                } );
            }
        }

        public override void Init()
        {
            base.Init();

            // Disabled when not connected and enabled when connected, checked once per Init.
            if (!UnityGameInstance.BattleTechGame.NetworkGameInstance.ConnectionController.IsConnected())
            {
                SetState( UIState.Disabled );
            }
            else
            {
                SetState( UIState.Enabled );
            }

            // Shown on every Init, whatever the connection state.
            GenericPopupBuilder.Create( GenericPopupType.Warning, "Network settings are currently not supported, until a Debug Lidgren3 Lib is added to BT." )
                .AddFader( LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill )
                .Render();
        }

        public override void ReceiveButtonPress( string button )
        {
            base.ReceiveButtonPress( button );

            switch (button)
            {
                case "Disconnect":
                    break;
                case "Close":
                    // Only "Close" acts here; "Disconnect" and any other button fall through to
                    // break.
                    Pool();
                    break;
                default:
                    break;
            }
        }

        protected void ValueChanged(string slider, float newValue )
        {
            // The labels must match the strings passed in Awake exactly, e.g. "Packet Drop".
            switch ( slider )
            {
                case "Packet Drop":
                    break;
                case "Packet Dupe":
                    break;
                case "Minimum Latency":
                    break;
                default:
                    break;
            }
        }
    }
}
