using UnityEngine;

/// <summary>
/// This has no behaviour, since Start and Update are empty.
/// </summary>
public class UIMechWarriorDetail : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
