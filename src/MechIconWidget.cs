using UnityEngine;

/// <summary>
/// Component with no behaviour; Start and Update do nothing.
/// </summary>
public class MechIconWidget : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
