/*
 * Builds one entry of a credits list: a title label plus name labels stacked under a container.
 * The static Spawn clones a template, parents it, and fills in the title and the first name label
 * it finds under the container. AddName and SetData then append one cloned text element per name
 * at the end of that container, so names appear in the order they were added.
 */
using BattleTech.UI.TMProWrapper;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
public class CreditsListViewItem : MonoBehaviour
{
    [SerializeField]
    private LocalizableText titleText;
    [SerializeField]
    private RectTransform textsRoot;

    [SerializeField]
    private GameObject creditsListViewItemTextElement;

    public string title
    {
        get { return titleText.text; }
        set { titleText.SetText(value); }
    }

    /// <summary>
    /// Making the clone the last sibling places it after earlier entries under the parent. An empty
    /// name leaves the template's name label unchanged, and a missing container skips names
    /// entirely.
    /// </summary>
    public static CreditsListViewItem Spawn(string title, string name, RectTransform parent, GameObject template)
    {
        var innerItem = Instantiate(template);
        innerItem.transform.SetParent(parent);
        innerItem.transform.SetAsLastSibling();
        innerItem.SetActive(true);

        var controller = innerItem.GetComponent<CreditsListViewItem>();
        controller.titleText.SetText(title);
        if (controller.textsRoot)
        {
            var namesText = controller.textsRoot.GetComponentInChildren<LocalizableText>();
            if (namesText && name != "")
            {
                namesText.SetText(name);
            }
        }

        return controller;
    }

    public void AddName(string name)
    {
        var nameText = SpawnNameObj();
        if (nameText == null) return;

        nameText.SetText(name);
    }

    private LocalizableText SpawnNameObj()
    {
        var innerItem = Instantiate(creditsListViewItemTextElement);
        innerItem.transform.SetParent(textsRoot);
        innerItem.transform.SetAsLastSibling();

        // If the cloned element has no LocalizableText, one is added, so the caller always gets a
        // label to fill.
        var c = innerItem.GetComponent<LocalizableText>();
        if (c == null)
        {
            c = innerItem.AddComponent<LocalizableText>();
        }
        return c;
    }

    public void SetData(string title, params string[] names)
    {
        titleText.SetText(title);

        foreach (var name in names)
        {
            var innerItem = Instantiate(creditsListViewItemTextElement);
            innerItem.transform.SetParent(textsRoot);
            innerItem.transform.SetAsLastSibling();

            // Here the text element template must already carry a LocalizableText, because nothing
            // is added when GetComponent finds none.
            var controller = innerItem.GetComponent<LocalizableText>();
            controller.SetText(name);
        }
    }

    LocalizableText CreateTextObject(string text)
    {
        var innerItem = Instantiate(creditsListViewItemTextElement);
        // The clone is parented to this item itself, not to the texts container.
        innerItem.transform.parent = this.transform;

        var controller = innerItem.AddComponent<LocalizableText>();
        controller.SetText(text);
        return controller;
    }
}
}
