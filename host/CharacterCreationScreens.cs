// The host's part for the character creation: the portrait rig that the first scene's portrait manager renders with,
// the swatches of the commander's portrait presets, and the creation's screens in their plainest form.
using System.Linq;
using BattleTech.Portraits;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// What the portrait manager renders a portrait with: a camera at the one camera position, a head (a skinned mesh
        /// with its skin material) and a blank texture for each of the skin's, hair's and decorations' looks that a preset
        /// names (each preset names the first). It renders nothing to see: the stand-in draws nothing.
        /// </summary>
        static void AddPortraitRig(PortraitManager portraits)
        {
            var rig = new GameObject("PortraitRig");
            rig.transform.SetParent(portraits.transform, false);
            portraits.rendering = rig;
            var camera = new GameObject("Camera_Portrait", typeof(Camera), typeof(BattleTech.Rendering.BTPostProcess));
            camera.transform.SetParent(rig.transform, false);
            portraits.portraitCam = camera.GetComponent<Camera>();
            portraits.cameraPositions = new[] { camera.transform };
            var head = new GameObject("head", typeof(SkinnedMeshRenderer));
            head.transform.SetParent(rig.transform, false);
            portraits.portraitRenderer = head.GetComponent<SkinnedMeshRenderer>();
            portraits.portraitRenderer.sharedMaterials = new[] { new Material((Shader)null) };
            portraits.skinMaterialPrototype0 = new Material((Shader)null);
            var blank = new[] { new Texture2D(1, 1) };
            portraits.complexionAlbedos = portraits.complexionNormals = portraits.complexionSmoothness = blank;
            portraits.eyebrowMasks = portraits.tattooMasks = portraits.hairtex = portraits.faceStubble = blank;
            (portraits.suit, portraits.lightRigs, portraits.scarSets, portraits.tattooSets) = (new GameObject[0], new GameObject[0], new GameObject[0], new GameObject[0]);
            (portraits.hair, portraits.facialHair, portraits.headAnimation) = (new SkinnedMeshRenderer[0], new SkinnedMeshRenderer[0], new Animation[0]);
            // The colours that the presets name, loaded by name from their sets.
            foreach (var (set, name) in new[] { ("SkinSwatches", "skin_0"), ("EyeSwatches", "eye_0"), ("HairSwatches", "hair_0") })
            {
                var swatch = ScriptableObject.CreateInstance<BattleTech.Rendering.MechCustomization.ColorSwatch>();
                swatch.name = name;
                swatch.paintLayer = new BattleTech.Rendering.MechCustomization.PaintLayer();
                Resources.Add("Swatches/PortraitSwatches/" + set + "/" + name, swatch);
            }
        }

        /// <summary>
        /// The creation's screens: the campaign's questions (each description panel's title, logo and text, three answer
        /// buttons with their texts), the career's choices with the summary beside them (a screen of its own, whose look lies in theirs), name and
        /// appearance (its buttons in the menu of each mode, the portrait list's radio set, the pronoun selector's options on
        /// its grid), the summary, the portrait list's element and the portrait's customization. The buttons that the screens'
        /// code clicks itself and the name fields are joined to their handlers (PrefabCalls).
        /// </summary>
        static void AddCharacterCreationPrefabs(Transform assets)
        {
            var questions = SimScreen(typeof(SGCharacterCreationCampaignBackgroundSelectionPanel), assets, 3).GetComponent<SGCharacterCreationCampaignBackgroundSelectionPanel>();
            foreach (var panel in new[] { questions.leftDescriptionPanelRootObj, questions.choiceDescription })
            {
                RectChild(panel.headerPanel, "title", typeof(LocalizableText));
                RectChild(panel.logoPanel, panel.logoImageObjName, typeof(Image));
                RectChild(panel.textPanel, "text", typeof(LocalizableText));
            }
            questions.optionsPanel.buttons = Enumerable.Range(0, 3).Select(i =>
            {
                var button = (ZENVORIAButton)Part(questions.optionsPanel.gameObject, "option" + i, typeof(ZENVORIAButton), 1);
                RectChild(button.gameObject, "text", typeof(LocalizableText));
                return new CharacterCreationOptionsPanel.OptionButton { button = button };
            }).ToArray();
            PrefabCalls.Join(questions.nextButton, questions, nameof(UIModule.ReceiveButtonPress), "next");
            PrefabCalls.Join(questions.prevButton, questions, nameof(UIModule.ReceiveButtonPress), "prev");

            SimScreen(typeof(SGCharacterCreationSummaryScreen), assets, 3);
            // The career's choices: the lookup lent the summary's registered prefab, but its summary is its own. Its look lies
            // in the choices' own, so that it shows and hides with them; the summary itself goes beside them (SummaryBeneath).
            var career = SimScreen(typeof(SGCharacterCreationCareerBackgroundSelectionPanel), assets, 2).GetComponent<SGCharacterCreationCareerBackgroundSelectionPanel>();
            career.summary = UIManager.BuildWithoutPrefab("summary", typeof(SGCharacterCreationSummaryScreen), career.transform, 3).GetComponent<SGCharacterCreationSummaryScreen>();
            career.summary.GetRepresentation().transform.SetParent(UIManager.PartsParent(career), false);
            career.gameObject.AddComponent<SummaryBeneath>();

            var names = SimScreen(typeof(SGCharacterCreationNameAndAppearanceScreen), assets, 3).GetComponent<SGCharacterCreationNameAndAppearanceScreen>();
            foreach (var button in new[] { names.prevButton, names.nextButton }) button.transform.SetParent(names.campaignMenuPanel.transform, false);
            foreach (var button in new[] { names.saveButton, names.cancelButton }) button.transform.SetParent(names.careerMenuPanel.transform, false);
            // The list's choice renders into the screen's own portrait.
            Set(names.PortraitSelection, "portraitRenderPanel", names.portraitRenderPanel);
            var pronouns = names.Name.pronounSelector;
            pronouns.contentRoot.Find("Scroll View/Viewport/Content").gameObject.AddComponent<GridLayoutGroup>();
            pronouns.optionPrototype.AddComponent<LocalizableText>();
            // The buttons that the code clicks itself: Next and Back (the campaign's), Save and Cancel (the career's) and
            // Customize, each pressing its name on the screen; a name field's change tells the name panel, which checks the names.
            foreach (var (button, press) in new[] { (names.nextButton, "next"), (names.saveButton, "next"), (names.prevButton, "prev"), (names.cancelButton, "prev"), (names.portraitCustomizationButton, "customize") })
                PrefabCalls.Join(button, names, nameof(UIModule.ReceiveButtonPress), press);
            foreach (var field in new[] { names.Name.firstName, names.Name.lastName, names.Name.callsign })
                PrefabCalls.Join(field, names.Name, nameof(SGCharacterCreationNamePanel.OnInputFieldsUpdated));

            // The portrait's customization, and the barracks' popup that customizes a pilot with it: each selector's title a
            // text, as a text selector's option row is, and a text selector's options on a grid, as the pronouns' are.
            var popup = SimScreen(typeof(SGBarracksMWCustomizationPopup), assets, 3).GetComponent<SGBarracksMWCustomizationPopup>();
            foreach (var scroller in SimScreen(typeof(SGCharacterCreationPortraitCustomization), assets, 3).GetComponentsInChildren<HorizontalScrollSelector>(true).Concat(popup.GetComponentsInChildren<HorizontalScrollSelector>(true)))
            {
                scroller.headerText.AddComponent<LocalizableText>();
                if (scroller is HorizontalScrollSelectorText text)
                {
                    text.optionPrototype.AddComponent<LocalizableText>();
                    text.contentRoot.Find("Scroll View/Viewport/Content").gameObject.AddComponent<GridLayoutGroup>();
                }
            }
            // The popup's name fields, each telling the panel of its change, as the names screen's do.
            var popupNames = Get<SGCharacterCreationNamePanel>(popup, "namePanel");
            foreach (var field in new[] { popupNames.firstName, popupNames.lastName, popupNames.callsign })
                PrefabCalls.Join(field, popupNames, nameof(SGCharacterCreationNamePanel.OnInputFieldsUpdated));

            var element = UIManager.BuildWithoutPrefab("uixPrfPanl_portraitSelector-Element", typeof(PortraitSelectorElement), assets, 2);
            var selector = element.GetComponent<PortraitSelectorElement>();
            Object.DestroyImmediate(selector.selectorBtn.gameObject);
            selector.selectorBtn = null;
            element.AddComponent<PortraitElementToggle>();
            Resources.Add(element.name, element);
        }

        /// <summary>
        /// UIManager asks the screens that are a canvas's children for Escape and Enter, the top one first. While the career's
        /// choices lie on a canvas, their summary lies there just beneath them: their own Escape is asked first, and Enter,
        /// which they leave, reaches the summary's. Pooled, the choices take their summary back.
        /// </summary>
        public class SummaryBeneath : MonoBehaviour
        {
            Transform summary;

            void Awake() => summary = GetComponent<SGCharacterCreationCareerBackgroundSelectionPanel>().summary.transform;

            void Update()
            {
                if (transform.parent == null || summary.parent == transform.parent && summary.GetSiblingIndex() == transform.GetSiblingIndex() - 1) return;
                summary.SetParent(transform.parent, false);
                summary.SetAsLastSibling();
                summary.SetSiblingIndex(transform.GetSiblingIndex());
            }

            void OnDisable()
            {
                if (summary) summary.SetParent(transform, false);
            }
        }

        /// <summary>
        /// A portrait list element's toggle lies on the element itself, where the list finds it. Each copy adds its own as
        /// it wakes: on the registered element, a toggle would be lent to every other screen's lookup of a button.
        /// </summary>
        public class PortraitElementToggle : MonoBehaviour
        {
            void Awake()
            {
                var element = GetComponent<PortraitSelectorElement>();
                element.selectorBtn = GetComponent<HBSDOTweenToggle>() ?? gameObject.AddComponent<HBSDOTweenToggle>();
            }
        }
    }
}
