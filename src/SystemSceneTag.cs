/*
 * Unity component that keeps a scene name and an mddID as serialized fields. Through IsValid it
 * reports whether both are non-empty and the active scene's name equals the stored name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemSceneTag : MonoBehaviour
{
    [SerializeField]
    private string sceneName;
    [SerializeField]
    private string mddID;

    public string SceneName
    {
        get
        {
            return sceneName;
        }
    }

    public bool IsValid
    {
        get
        {
            return (!string.IsNullOrEmpty(sceneName) && !string.IsNullOrEmpty(mddID)) && SceneManager.GetActiveScene().name == sceneName;
        }
    }

    public void SetTrackingData(string sceneName, string mddID)
    {
        this.sceneName = sceneName;
        this.mddID = mddID;
    }
}
