using UnityEngine;
 
public class Disabler : MonoBehaviour
{
  // Update is called once per frame
 void Update () {
  // GetKeyDown is true only on the frame F9 goes down, so holding the key toggles once.
  if (Input.GetKeyDown(KeyCode.F9)) {
   // The object itself stays active, so that this Update still sees the next press; what it holds is hidden and shown.
   foreach (Transform child in transform) {
    child.gameObject.SetActive(!child.gameObject.activeSelf);
   }
  }
 }
}
