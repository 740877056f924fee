using UnityEngine;

/// <summary>
/// Marks a renderer that static mesh combining must leave alone, so its transform can still move.
/// </summary>
public class ExcludeStaticCombine : MonoBehaviour
{
    /// <summary>Marks every renderer under the root, the root included.</summary>
    public static void ExcludeObjects(Transform root)
    {
        foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>(true))
        {
            if (renderer.GetComponent<ExcludeStaticCombine>() == null)
            {
                renderer.gameObject.AddComponent<ExcludeStaticCombine>();
            }
        }
    }
}
