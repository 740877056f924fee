/*
 * Declares a component type that carries no fields or behavior.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Rendering;

namespace BattleTech.Rendering.Mood
{
  public class MoodEditorLight : MonoBehaviour
  {

  }
}
