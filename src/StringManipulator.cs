/*
 * Static helpers for slash-separated asset paths.
 */
using UnityEngine;

public class StringManipulator : MonoBehaviour
{
    public static string SceneNameFromFullPath(string fullPath)
    {
        string sceneName = fullPath;
        string[] words = fullPath.Split(char.Parse("/"));
        if (words.Length != 0)
        {
            // The last segment is kept, so "Assets/Maps/Desert.unity" becomes "Desert" once every
            // ".unity" is removed.
            sceneName = words[words.Length - 1];
        }
        string sceneText = sceneName.Replace(".unity", "");

        return sceneText;
    }

    public static string DirectoryNameFromFullPath(string fullPath)
    {
        int lastSlash = fullPath.LastIndexOf(char.Parse("/"));
        // A slash at index 0, or no slash at all, returns the path unchanged.
        if (lastSlash > 0)
        {
            return fullPath.Substring(0, lastSlash);
        }
        else
        {
            return fullPath;
        }
    }
}
