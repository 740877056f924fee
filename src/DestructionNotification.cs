using System;
using UnityEngine;

/// <summary>
/// Tells its owner when its GameObject is destroyed: the callback set last gets the GameObject.
/// </summary>
public class DestructionNotification : MonoBehaviour
{
    private Action<GameObject> destructionCallback;

    public void SetDestructionCallback(Action<GameObject> callback)
    {
        destructionCallback = callback;
    }

    private void OnDestroy()
    {
        Action<GameObject> callback = destructionCallback;
        destructionCallback = null;
        if (callback != null)
        {
            callback(gameObject);
        }
    }
}
