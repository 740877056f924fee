/*
 * Exposes the most recently awakened anchor as a static instance, with a flag reporting whether
 * one is set; destroying any anchor clears both.
 */
using UnityEngine;

namespace BattleTech.Rendering.Mood
{
  /// <summary>
  /// Awake and OnDestroy also run in edit mode.
  /// </summary>
  [ExecuteInEditMode]
  public class ReflectionProbeAnchor : MonoBehaviour
  {
    private static bool _hasInstance;

    private static ReflectionProbeAnchor _instance;

    public static bool HasInstance
    {
      get
      {
        return _hasInstance; 
      }
    }

    public static ReflectionProbeAnchor Instance
    {
      get
      {
        return _instance;
      }
    }

    void Awake()
    {
      _hasInstance = true;
      _instance = this;
    }

    void OnDestroy()
    {
      _hasInstance = false;
      _instance = null;
    }
  }
}
