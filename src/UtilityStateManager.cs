/*
 * Manages scene utility objects and runs in edit mode as well as play mode. Start turns this
 * object off outside the editor, or during an editor play session once combat exists. During play,
 * Update sets each referenced object's visibility every frame and turns this object off once the
 * shared static flag is cleared.
 */
using BattleTech;
using UnityEngine;

[ExecuteInEditMode]
public class UtilityStateManager : MonoBehaviour {
    private static bool utilitiesEnabled = true;

    [SerializeField]
    public int componentVersion = 0;

    public static bool UtilitiesEnabled {
        get {
            return utilitiesEnabled;
        }
        set {
            utilitiesEnabled = value;
        }
    }

    public bool stampProjectorPlayVisibility = false;
    public GameObject testCameraSceneObject = null;
    public GameObject stampProjectorSceneObject = null;
    public GameObject isoParentSceneObject = null;

	// Use this for initialization
	void Start () {
        // In the editor outside play mode, the object stays active, so edit-mode tools keep
        // working.
        if (!Application.isEditor || (Application.isPlaying && UnityGameInstance.BattleTechGame != null && UnityGameInstance.BattleTechGame.Combat != null)) {
            this.gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
        if(Application.isPlaying) {
            this.testCameraSceneObject.gameObject.SetActive(true);
            this.stampProjectorSceneObject.gameObject.SetActive(this.stampProjectorPlayVisibility);
            this.isoParentSceneObject.gameObject.SetActive(false);
            if (!utilitiesEnabled) {
                this.gameObject.SetActive(false);
            }
        }

    }
}
