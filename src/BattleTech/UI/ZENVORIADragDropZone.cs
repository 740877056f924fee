/*
 * Drop zone for string data that accepts every drop and logs each received string to the Unity
 * console.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public class ZENVORIADragDropZone : ZENVORIACustomDragDropZone<string> {
        public override bool ValidDropZone()
        {
            return true;
        }

        public override void ReceiveDropHandle(string data)
        {
            Debug.Log("Received data: " + data);
        }

        public override string GetDataOnBeginDrag() {
            // Returns the same constant payload on every call.
            return "Test";
        }
    }
}
