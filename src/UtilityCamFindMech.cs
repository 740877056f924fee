/*
 * MonoBehaviour holding two private GameObject references, with empty Start and Update.
 */
using UnityEngine;

public class UtilityCamFindMech : MonoBehaviour
{
    private GameObject utilCamTarget = null;
    private GameObject artCam = null;

    void Start()
    {
    }

    void Update()
    {
    }

}
