/*
 * Locks a Gaia Stamper in the editor. A stamp already placed at Start is marked locked, and while
 * the object is selected the Stamper component is disabled whenever it is locked and re-enabled
 * otherwise.
 */
using Gaia;
using UnityEngine;
using BattleTech;

[ExecuteInEditMode]
public class StampLock : MonoBehaviour
{
    [HideInInspector]
    public bool isLocked = false;
    bool showGUI = false;

    Stamper _stampComp = null;

    private Stamper stampComp
    {
        get
        {
            if(_stampComp == null)
            {
                _stampComp = this.gameObject.GetComponent<Stamper>();
            }

            return _stampComp;
        }
    }

    void Start()
    {
        if(stampComp.m_stampPlaced == true)
        {
            isLocked = true;
            showGUI = true;
        }
        else
        {
            showGUI = false;
            isLocked = false;
        }
    }

    private void OnDrawGizmosSelected()
    {
        if(isLocked == true)
        {
            stampComp.enabled = false;
        }
        else
        {
            stampComp.enabled = true;
        }

        // showGUI is brought back in line with isLocked on each gizmo pass.
        if(isLocked == true && showGUI == false)
        {
            showGUI = true;
        }

        if(isLocked == false && showGUI == true)
        {
            showGUI = false;
        }
    }

}
