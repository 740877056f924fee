/*
 * Acts as a drag-drop zone for EnhancedNetworkGameInfo that accepts every drop and ignores the
 * data it receives. When a drag starts from it, it supplies a placeholder game named "Test Drag
 * Drop Game".
 */
namespace BattleTech.UI
{
    using BattleTech.Common.Events.Types;
    using BattleTech.Common.Models;
    using BattleTech.Network;
    using BattleTech.Network.Services;
    using BattleTech.UI.TMProWrapper;
    using UnityEngine;

    public class NetworkGameInfoDropZone : ZENVORIACustomDragDropZone<EnhancedNetworkGameInfo>
    {
        public override EnhancedNetworkGameInfo GetDataOnBeginDrag() => 
            new EnhancedNetworkGameInfo { Name = "Test Drag Drop Game" };

        public override void ReceiveDropHandle(EnhancedNetworkGameInfo data)
        {
        }

        public override bool ValidDropZone() => 
            true;
    }
}
