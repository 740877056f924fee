/*
 * Scrolling list of mod definitions. Each row is filled from its ModDef, and rows for mods that
 * failed to load are shown disabled.
 */
using BattleTech.ModSupport;

namespace BattleTech.UI
{
	public class ModManagerListView : ZENVORIABufferedLoopScrollRect<ModManagerListViewItem, ModDef>
	{
        public void SelectMod(ModDef modDef)
        {
            this.SelectItem(modDef);
        }

        public void RemoveMod()
        {
        }

        protected override void SetData(ModManagerListViewItem component, ModDef item)
        {
            component.SetData(item);

            if (item.FailedToLoad)
            {
                component.SetState(ButtonState.Disabled, false);
            }
        }
    }
}
