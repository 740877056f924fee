/*
 * Registers a child renderer with ElementManager while enabled, so the bleep is drawn into the UI
 * texture rather than by the normal scene render.
 */
namespace BattleTech.Rendering.UI
{
    using UnityEngine;
    using ZENVORIA;

    public class UIBleep : MonoBehaviour
    {
        private Material _bleepMaterial;

        private bool bleepAdded;

        public UIBleep() : base()
        {
        }

        private void Awake()
        {
            this.bleepAdded = false;
        }

        /// <summary>
        /// On first enable, finds the first Renderer under this object, including inactive ones,
        /// caches its material and disables it so the regular scene pass skips it.
        /// </summary>
        private void OnEnable()
        {
            if (this.bleepRenderer == null)
            {
                this.bleepRenderer = base.gameObject.GetComponentInChildren<Renderer>(true);
                this.bleepMaterial = this.bleepRenderer.sharedMaterial;
                this.bleepRenderer.enabled = false;
            }

            // Registers only once per enable cycle, and only while both the renderer and its
            // material are live.
            if (!this.bleepAdded && this.bleepRenderer && this.bleepMaterial)
            {
                this.bleepAdded = ElementManager.Instance.Add(this);
            }
        }

        private void OnDisable()
        {
            if (this.bleepAdded)
            {
                ElementManager.Instance.Remove(this);
                this.bleepAdded = false;
            }
        }

        public Renderer bleepRenderer
        {
            get; private set;
        }

        /// <summary>
        /// A null cached material is re-read from the renderer's shared material.
        /// </summary>
        public Material bleepMaterial
        {
            get
            {
                if (this._bleepMaterial == null)
                {
                    this.bleepMaterial = bleepRenderer.sharedMaterial;
                }
                return this._bleepMaterial;
            }

            private set
            {
                this._bleepMaterial = value;
            }
        }
    }
}
