/*
 * A field-only marker attribute that Unity's PropertyAttribute lets inspector drawers target.
 */
using System;
using UnityEngine;

namespace BattleTech
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class DialogueAudio : PropertyAttribute { }
}
