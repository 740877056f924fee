/*
 * Shows a build version label that is hidden by default. It appears during debug console dumps and
 * toggles with Ctrl+Shift+V once debug commands are unlocked. A "Copy" button press puts the build
 * info on the clipboard.
 */
using ZENVORIA;
using ZENVORIA.DebugConsole;
using UnityEngine;
namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfPanl_buildVersion")]
    public class VersionInfoStamp : UIModule {
        [SerializeField]
        private TMProWrapper.LocalizableText versionInfo;

        public override void Init() {
            base.Init();
            LazySingletonBehavior<DebugConsole>.Instance.OnBeforeDump += OnBeforeDump;
            LazySingletonBehavior<DebugConsole>.Instance.OnAfterDump += OnAfterDump;
            if( versionInfo != null ) {
                // The product name is stripped from the formatted name, leaving the rest.
                versionInfo.SetText( VersionInfo.GetFormattedName().Replace( VersionInfo.ProductName, "" ) );
            }
        }

        public override void OnAddedToHierarchy(){
            base.OnAddedToHierarchy();
            // Hidden whenever added, until a dump or the key combination shows it.
            Visible = false;
        }

        private void OnBeforeDump() {
            // Visible for the duration of a dump, and refreshed at once.
            Visible = true;
            ForceRefreshImmediate();
        }

        private void OnAfterDump() {
            Visible = false;
            ForceRefreshImmediate();
        }


        protected override void Update() {
            base.Update();
            // Fires on release of V while either Shift key and either Control key are held.
            if (DebugConsole.DebugCommandsUnlocked && Input.GetKeyUp(KeyCode.V) &&
                (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) &&
                (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))) {
                Visible = !Visible;
            }
        }

        public override void ReceiveButtonPress(string button) {
            base.ReceiveButtonPress( button );
            if ( !string.IsNullOrEmpty( button ) && button == "Copy" ) {
                VersionInfo.PutBuildInfoIntoClipboard();
            }
        }
    }
}
