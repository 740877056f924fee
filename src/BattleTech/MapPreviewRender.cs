/*
 * Component that runs in edit mode too and only holds a reference to a preview camera.
 */
using UnityEngine;

namespace BattleTech
{
    [ExecuteInEditMode]
    public class MapPreviewRender : MonoBehaviour
    {
        public Camera previewCamera;
	}
}
