using UnityEngine;
 
public class Disabler : MonoBehaviour
{
  // Update is called once per frame
 void Update () {
  // GetKeyDown is true only on the frame F9 goes down, so holding the key toggles once.
  if (Input.GetKeyDown(KeyCode.F9)) {
   gameObject.SetActive(!gameObject.activeSelf);
  }
 }
}
