/*
 * Objects that draw debug output for a given layer and camera.
 */
using UnityEngine;

namespace ZENVORIA.Nav {
    public interface IDebugDrawable {
        void DebugDraw(int layer, Camera camera);
    }
}
