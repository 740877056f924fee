using BattleTech.Rendering;
using BattleTech.Rendering.Mood;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// One room of the ship in the sim game: its camera positions (one per character it can show),
    /// the lens settings for each, the room's mood and ambient colour, and the objects swapped
    /// between the normal and the valhalla state.
    /// </summary>
    public class SimGameRoom : MonoBehaviour
    {
        public SimGameState.SimGameCharacterType[] cameraChar = new SimGameState.SimGameCharacterType[0];
        public Transform[] cameraPositions = new Transform[0];
        public Transform[] cameraPositions1 = new Transform[0];
        public Transform[] cameraPositions2 = new Transform[0];
        public Transform[] dofFocus = new Transform[0];
        public bool[] useDOF = new bool[0];
        public float[] fovs = new float[0];
        public float fov = 60f;
        public GlobalAdjustments.VignetteSettings[] vignette = new GlobalAdjustments.VignetteSettings[0];
        public bool cameraCut;
        public bool isFlashpoint;
        public MoodSettings mood;
        public Color ambientColor = Color.gray;
        public GameObject[] normalObjects = new GameObject[0];
        public GameObject[] valhallaObjects = new GameObject[0];
        public GameObject[] planetObjects = new GameObject[0];

        private SimGameCharacter[] characterList;

        public SimGameCharacter[] CharacterList
        {
            get
            {
                if (characterList == null)
                {
                    characterList = GetComponentsInChildren<SimGameCharacter>(true);
                }
                return characterList;
            }
        }

        /// <summary>The camera position that shows character, 0 when the room has none for it.</summary>
        public int GetCharIndex(SimGameState.SimGameCharacterType character)
        {
            int index = System.Array.IndexOf(cameraChar, character);
            return index < 0 ? 0 : index;
        }

        /// <summary>Shows the characters of the room that are enabled and hides the others.</summary>
        public void SetAnimStates()
        {
            foreach (SimGameCharacter chara in CharacterList)
            {
                chara.gameObject.SetActive(SimGameCharacter.IsEnabled(chara.character));
            }
        }

        /// <summary>Turns on the planet shown through the window while docked, then sets the characters.</summary>
        public void SetPlanetLights(SimGameState simGame)
        {
            SetPlanetObjects(simGame != null && simGame.CurSystem != null);
            SetAnimStates();
        }

        public void UnsetPlanet()
        {
            SetPlanetObjects(false);
        }

        private void SetPlanetObjects(bool active)
        {
            foreach (GameObject planet in planetObjects)
            {
                if (planet != null)
                {
                    planet.SetActive(active);
                }
            }
        }
    }
}
