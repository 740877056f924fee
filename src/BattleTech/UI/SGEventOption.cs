/*
 * Sets up one response button for a sim-game event option. Init labels the button with the
 * option's name. When the option has requirements, its interpolated details come first, tinted
 * blue if they are met and half red if not. Met requirements enable the button; unmet ones mark it
 * unavailable and set a tooltip. A click raises OptionSelected with the stored option.
 */
using System.Text;
using ZENVORIA.Extensions;
using BattleTech.StringInterpolation;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using UnityEngine.Events;
using UnityEngine;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfBttn_SIM_responseButton")]
    public class SGEventOption : MonoBehaviour {
        [SerializeField] private LocalizableText description;
        [SerializeField] private HBSDOTweenButton button;
        [SerializeField] private ZENVORIATooltipZENVORIAButton tooltip;

        private SimGameEventOption option;
        private SimGameState Sim;

        public SimGameEventOption Option => this.option;

        public SimgameEventOptionEvent OptionSelected = new SimgameEventOptionEvent();

        public void Init(SimGameState sim, SimGameEventOption opt) {
            this.Sim = sim;
            this.option = opt;
            this.button.OnClicked.RemoveAllListeners();
            // Old listeners are removed first so a reused button raises OptionSelected once per
            // click.
            this.button.OnClicked.AddListener(new UnityAction(this.OnClicked));
            StringBuilder sb = new StringBuilder();
            // The color set below is turned by GetFormatString into prefix and suffix strings that
            // wrap the details in that color.
            TextTooltipFormatOptions onomatopoeia = new TextTooltipFormatOptions();
            string prefix = "";
            string suffix = "";
            if (Sim.MeetsRequirements(opt.RequirementList)) {
                // Details are shown only for a non-empty requirement list. A null or empty list
                // leaves the label as the name alone.
                if (option.RequirementList != null && Option.RequirementList.Length != 0) {
                    onomatopoeia.Color = (Color32)ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.blue;
                    onomatopoeia.GetFormatString(ref prefix, ref suffix);
                    // A trailing space separates the colored details from the name appended
                    // afterwards.
                    sb.AppendFormat("{0}{1}{2} ", prefix, Interpolator.Interpolate(opt.Description.Details, Sim.Context, true), suffix);
                }
                this.button.SetState(ButtonState.Enabled);
            } else {
                if (option.RequirementList != null && Option.RequirementList.Length != 0) {
                    onomatopoeia.Color = (Color32)ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.redHalf;
                    onomatopoeia.GetFormatString(ref prefix, ref suffix);
                    sb.AppendFormat("{0}{1}{2} ", prefix, Interpolator.Interpolate(opt.Description.Details, Sim.Context, true), suffix);
                }
                this.button.SetState(ButtonState.Unavailable);
                // The tooltip explains why the button can't be pressed. Met options keep their
                // default tooltip data.
                ZENVORIATooltipStateData stateData = new ZENVORIATooltipStateData();
                stateData.SetString("Requirements not met");
                this.tooltip.SetDefaultStateData(stateData);
            }

            // The name always comes last, after any details, and is interpolated against the sim
            // context.
            sb.Append(Interpolator.Interpolate(opt.Description.Name, Sim.Context, true));
            this.description.SetText(sb.ToString());
        }

        private void OnClicked() {
            this.OptionSelected.Invoke(this.option);
        }
    }
}
