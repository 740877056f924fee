/*
 * Gives each car a random body colour from the palette asset that matches its carType, and applies
 * it through a ColorTint component added when the car is enabled in play mode. The four palettes
 * are loaded from Resources on first use and cached in static fields that every car shares, so
 * each asset is loaded once rather than once per car. OnEnable also caches the car's renderers,
 * LOD group, collider and rigidbody, fetching them again whenever any of them is missing.
 */
using System;
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare
{
    public class CarInstance : MonoBehaviour
    {
        /// <summary>
        /// Lazy accessor: the static backing field stays null until the first car of this type
        /// needs a colour, then holds the loaded asset for every later car.
        /// </summary>
        private static CarColorCollection coupeCollection { get { if (_coupeCollection == null) _coupeCollection = Resources.Load<CarColorCollection>("Urban/UrbanCoupeColors"); return _coupeCollection; } }
        private static CarColorCollection taxiCollection { get { if (_taxiCollection == null) _taxiCollection = Resources.Load<CarColorCollection>("Urban/UrbanTaxiColors"); return _taxiCollection; } }
        private static CarColorCollection busCollection { get { if (_busCollection == null) _busCollection = Resources.Load<CarColorCollection>("Urban/UrbanBusColors"); return _busCollection; } }
        private static CarColorCollection tankerCollection { get { if (_tankerCollection == null) _tankerCollection = Resources.Load<CarColorCollection>("Urban/UrbanTankerColors"); return _tankerCollection; } }

        public enum CarType
        {
            UNDEFINED = -1,
            BUS = 0,
            SPORT = 1,
            TANKER = 2,
            TAXI = 3,
        }
        /// <summary>
        /// Set per instance; UNDEFINED, or any value outside the four listed, makes GetColor fall
        /// back to white.
        /// </summary>
        public CarType carType = CarType.UNDEFINED;

        private Color GetColor()
        {

            switch (carType)
            {
                case CarType.BUS:
                    Color[] colors = busCollection.colors;
                    // Random.Range with int arguments excludes the upper bound, so a palette of 4
                    // colours yields an index from 0 to 3.
                    return colors[UnityEngine.Random.Range(0, colors.Length)];
                case CarType.SPORT:
                    colors = coupeCollection.colors;
                    return colors[UnityEngine.Random.Range(0, colors.Length)];
                case CarType.TANKER:
                    colors = tankerCollection.colors;
                    return colors[UnityEngine.Random.Range(0, colors.Length)];
                case CarType.TAXI:
                    colors = taxiCollection.colors;
                    return colors[UnityEngine.Random.Range(0, colors.Length)];
                default:
                    return Color.white;
            }
        }

        private void SafeDestroy(UnityEngine.Object obj)
        {
            // Unity's overloaded == also treats already destroyed objects as null, so both unset
            // and destroyed objects are skipped.
            if (obj == null) return;
            UnityEngine.Object.Destroy(obj);
        }

        public void RefreshComponents()
        {
            // GetComponentsInChildren includes renderers on this object itself as well as on its
            // children.
            carRenderers = this.GetComponentsInChildren<Renderer>();
            lodGroup = this.GetComponent<LODGroup>();
            carCollider = this.GetComponent<Collider>();
            carRigidBody = this.GetComponent<Rigidbody>();
        }

        private void OnEnable()
        {
            // If any one of the four cached references is missing, all four are fetched again.
            if (carRenderers == null || carRenderers.Length == 0 || lodGroup == null || carCollider == null || carRigidBody == null)
                this.RefreshComponents();

            // Tinting happens only in play mode, so enabling a car in the editor adds no ColorTint
            // component.
            if (Application.isPlaying)
                this.gameObject.AddComponent<ColorTint>().SetColor(GetColor());

        }


        private Renderer[] carRenderers;
        private LODGroup lodGroup;
        private Collider carCollider;
        private Rigidbody carRigidBody;

        private static CarColorCollection _coupeCollection;
        private static CarColorCollection _taxiCollection;
        private static CarColorCollection _busCollection;
        private static CarColorCollection _tankerCollection;
    }
}
