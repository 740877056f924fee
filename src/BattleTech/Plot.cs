/*
 * Switches a plot among its child PlotVariant objects by activating the chosen one and
 * deactivating the rest. The choice is stored as an index into the child list returned by
 * GetPlotVariantList, so its meaning depends on child order. Selecting by index or by name both
 * rewrite every variant's active state and call VariantLayerChanged only when the choice differs
 * from before. Width and height feed only the editor gizmo.
 */
using UnityEngine;

namespace BattleTech
{
    public class Plot : MonoBehaviour
    {
        public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/Plot.prefab";
        [Tooltip("Width and height are guidelines for the dimensions of this plot. They have no affect on gameplay/validation.")]
        public int width = 200;
        [Tooltip("Width and height are guidelines for the dimensions of this plot. They have no affect on gameplay/validation.")]
        public int height = 200;

        /// <summary>
        /// Serialized but hidden, so the choice persists with the object. It can hold an
        /// out-of-range value, such as -1 after a failed name lookup.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private int selectedPlotVariantIndex = 0;
        /// <summary>
        /// The setter acts only on a new value. Assigning the current index does not reapply active
        /// states.
        /// </summary>
        public int SelectedPlotVariantIndex
        {
            get { return selectedPlotVariantIndex; }
            set
            {
                if (selectedPlotVariantIndex != value)
                {
                    SelectPlotVariantByIndex(value);
                }
            }
        }

        public PlotVariant[] GetPlotVariantList()
        {
            // Passing true includes inactive children. Unselected variants are deactivated, so
            // without it they would drop out of the list and the stored indexes would shift.
            return GetComponentsInChildren<PlotVariant>(true);
        }

        public PlotVariant GetSelectedPlotVariant()
        {
            PlotVariant[] plotVariantList = GetPlotVariantList();
            // Returns null for -1, for an index past the end, or when there are no variants.
            if (selectedPlotVariantIndex < 0 || selectedPlotVariantIndex >= plotVariantList.Length)
            {
                return null;
            }
            else
            {
                return plotVariantList[selectedPlotVariantIndex];
            }
        }

        public string[] GetPlotVariantNameList()
        {
            PlotVariant[] plotVariantList = GetPlotVariantList();
            string[] plotVariantNameList = new string[plotVariantList.Length];
            for (int i = 0; i < plotVariantList.Length; i++)
            {
                // Uses the same order as GetPlotVariantList, so position i matches selection index
                // i.
                plotVariantNameList[i] = plotVariantList[i].name;
            }
            return plotVariantNameList;
        }

        public PlotVariant SelectPlotVariantByIndex(int newSelectedIndex)
        {
            PlotVariant selectedPlotVariant = null;
            bool variantChanged = false;
            // The comparison has to happen before the field is overwritten below.
            if (selectedPlotVariantIndex != newSelectedIndex)
            {
                variantChanged = true;
            }

            // Stored even when out of range. For example, index 3 with two variants deactivates
            // both and returns null.
            selectedPlotVariantIndex = newSelectedIndex;
            PlotVariant[] plotVariantList = GetPlotVariantList();
            for (int i = 0; i < plotVariantList.Length; i++)
            {
                if (i == selectedPlotVariantIndex)
                {
                    plotVariantList[i].gameObject.SetActive(true);
                    selectedPlotVariant = plotVariantList[i];
                }
                else
                {
                    plotVariantList[i].gameObject.SetActive(false);
                }
            }

            if (variantChanged)
            {
                VariantLayerChanged();
            }

            return selectedPlotVariant;
        }

        public PlotVariant GetPlotVariantByName(string plotVariantName)
        {
            PlotVariant selectedVariant = null;

            PlotVariant[] plotVariantList = GetPlotVariantList();
            PlotVariant plotVariant = null;
            for (int i = 0; i < plotVariantList.Length; i++)
            {
                plotVariant = plotVariantList[i];

                // Matches on the GameObject name, returning the first match or null.
                if (plotVariant.name == plotVariantName)
                {
                    selectedVariant = plotVariant;
                    break;
                }
            }

            return selectedVariant;
        }

        public PlotVariant SelectPlotVariantByName(string plotVariantName)
        {
            bool variantChanged = false;
            PlotVariant currentVariant = GetSelectedPlotVariant();
            // Having no current selection counts as a change, even if the name then matches
            // nothing.
            if (currentVariant == null)
            {
                variantChanged = true;
            }
            else if (currentVariant.name != plotVariantName)
            {
                variantChanged = true;
            }

            PlotVariant selectedVariant = null;
            PlotVariant plotVariant = null;
            // Reset first so that a name with no match leaves the index at -1 and every variant
            // inactive.
            selectedPlotVariantIndex = -1;
            PlotVariant[] plotVariantList = GetPlotVariantList();
            for (int i = 0; i < plotVariantList.Length; i++)
            {
                plotVariant = plotVariantList[i];

                // If several variants share the name, each one is activated and the index ends on
                // the last of them.
                if (plotVariant.name == plotVariantName)
                {
                    selectedPlotVariantIndex = i;
                    selectedVariant = plotVariant;
                    plotVariant.gameObject.SetActive(true);
                }
                else
                {
                    plotVariant.gameObject.SetActive(false);
                }
            }

            if (variantChanged)
            {
                VariantLayerChanged();
            }

            return selectedVariant;
        }

        /// <summary>
        /// Called by both selection methods, only when the selection actually changed.
        /// </summary>
        private void VariantLayerChanged()
        {

        }

        private void OnDrawGizmos()
        {
            // Draws a flat box centred on the plot, with width along x and height along z. The
            // defaults give 200 by 200.
            Gizmos.DrawWireCube(transform.position, new Vector3(width, 0, height));
        }
    }
}
