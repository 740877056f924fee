/*
 * Callback that takes a Unity Texture2D and returns nothing.
 */
using UnityEngine;

namespace BattleTech.Data
{
    public delegate void TextureLoaded(Texture2D texture);
}
