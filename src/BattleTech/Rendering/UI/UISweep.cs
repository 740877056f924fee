/*
 * Registers a sweep renderer with ElementManager while enabled, edit mode included, so it is drawn
 * into the UI texture in an order set by its laser flag.
 */
namespace BattleTech.Rendering.UI
{
    using UnityEngine;
    using ZENVORIA;

    [ExecuteInEditMode]
    public class UISweep : MonoBehaviour
    {
        public Renderer sweepRenderer;

        /// <summary>
        /// Read by ElementManager.Add at registration time; lasers draw after non-lasers.
        /// </summary>
        public bool laser;

        private bool sweepAdded;

        private void Awake()
        {
            this.sweepAdded = false;
        }

        private void OnEnable()
        {
            if (!this.sweepRenderer)
            {
                this.sweepRenderer = GetComponent<Renderer>();
            }

            if (!this.sweepAdded && this.sweepRenderer)
            {
                // Without a shared material, the sweep stays unregistered and a warning is logged;
                // the next enable tries again.
                if(this.sweepRenderer.sharedMaterial != null)
                {
                    this.sweepAdded = ElementManager.Instance.Add(this);
                }
                else
                {
                    Debug.LogWarning("Material for UI element " + this.gameObject.name + " is null!");
                }

            }
        }

        private void OnDisable()
        {
            if (this.sweepAdded)
            {
                ElementManager.Instance.Remove(this);
                this.sweepAdded = false;
            }
        }
    }
}
