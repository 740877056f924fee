/*
 * Finds GameObjects by name, searching only objects that carry a FindByName component, inactive
 * ones included. Callers can gather those components once, from a scene's root objects or from
 * below one GameObject, and then pass that array to repeated lookups. The GameObject overload of
 * FindObjectByName gathers its own array on every call. A miss is logged and returns null, or an
 * empty array for FindAllObjectsWithName.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FindByName : MonoBehaviour
{
    // --------------------------------------------------------------------
    // Class Methods
    // Scene version gets the object hierarchy below each rootGameObject in the scene
    static public FindByName[] GetFindByNameComponentList(Scene scene)
    {
        GameObject[] rootGameObjects = scene.GetRootGameObjects();
        List<FindByName> findByNameList = new List<FindByName>();

        for (int i = 0; i < rootGameObjects.Length; i++)
        {
            // Roots are visited in the order GetRootGameObjects gives them, so a lookup on the
            // combined array finds matches under earlier roots first.
            findByNameList.AddRange(GetFindByNameComponentList(rootGameObjects[i]));
        }
        return findByNameList.ToArray();
    }

    // GameObject version returns a list of objects below the parentObject
    static public FindByName[] GetFindByNameComponentList(GameObject parentGameObject)
    {
        return parentGameObject.GetComponentsInChildren<FindByName>(true /* ensures it returns active AND inactive objects*/);
    }

    static public GameObject FindObjectByName(FindByName[] findByNameList, string name)
    {
        for (int i = 0; i < findByNameList.Length; i++)
        {
            // Component.name is the owning GameObject's name, and the comparison is exact and
            // case-sensitive. The first match in array order wins, so any later object with the
            // same name is ignored.
            if (findByNameList[i].name == name)
            {
                return findByNameList[i].gameObject;
            }
        }

        Debug.Log(System.String.Format("FindObjectsByName - Couldn't locate: [{0}]. It may need the FindByNameComponent attached.", name));
        return null;
    }
    static public GameObject FindObjectByName(GameObject parentGameObject, string name)
    {
        // This builds a fresh array on every call by walking the whole hierarchy; for many lookups
        // under one parent, build the array once and use the array overload.
        FindByName[] findByNameList = GetFindByNameComponentList(parentGameObject);
        for (int i = 0; i < findByNameList.Length; i++)
        {
            if (findByNameList[i].name == name)
            {
                return findByNameList[i].gameObject;
            }
        }

        Debug.Log(System.String.Format("FindObjectsByName - Couldn't locate: [{0}] for parentGameObject: [{1}]. It may need the FindByNameComponent attached.", name, parentGameObject.name), parentGameObject);
        return null;
    }

    static public GameObject[] FindAllObjectsWithName(FindByName[] findByNameList, string name)
    {
        List<GameObject> foundGameObjects = new List<GameObject>();
        // Find all matching objects
        for (int i = 0; i < findByNameList.Length; i++)
        {
            if (findByNameList[i].name == name)
            {
                foundGameObjects.Add(findByNameList[i].gameObject);
            }
        }

        // When nothing matches, the result is an empty array, never null, along with one log line.
        if (foundGameObjects.Count == 0)
        {
            Debug.Log(System.String.Format("FindAllObjectsWithName - Couldn't locate any objects named: [{0}]. It may need the FindByNameComponent attached.", name));
        }

        return foundGameObjects.ToArray();
    }
}
