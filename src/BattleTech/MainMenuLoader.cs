/*
 * Unity component whose Awake loads the MainMenu scene right away.
 */
using UnityEngine;

namespace BattleTech;

public class MainMenuLoader : MonoBehaviour
{
    void Awake()
    {
        LevelLoader.LoadScene("MainMenu", null);
    }
}
