// Stand-in for the vendored HTTP library's BestHTTP.HTTPUpdateDelegator: the behaviour that runs finished requests' callbacks each frame.
using UnityEngine;

namespace BestHTTP
{
    public class HTTPUpdateDelegator : MonoBehaviour
    {
        public static HTTPUpdateDelegator Instance { get; private set; }

        public static void CheckInstance()
        {
            if (Instance != null)
                return;
            GameObject go = new GameObject("HTTP Update Delegator");
            Object.DontDestroyOnLoad(go);
            Instance = go.AddComponent<HTTPUpdateDelegator>();
        }

        private void Update()
        {
            HTTPManager.OnUpdate();
        }

        private void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }
    }
}
