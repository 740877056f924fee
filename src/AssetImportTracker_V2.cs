/*
 * Holds a list of imported objects, each with its own warning and error messages; Reset replaces
 * the list with a new empty one.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AssetImportResult
{
    public Object obj;
    public List<string> warnings = new List<string>();
    public List<string> errors = new List<string>();
}

public class AssetImportTracker : MonoBehaviour
{
    public List<AssetImportResult> assets = new List<AssetImportResult>();

    public void Reset()
    {
        assets = new List<AssetImportResult>();
    }
}
