/*
 * Fills one list row from an SGListViewData: it shows or hides an optional icon and progress bar,
 * hides the center and right text columns as those widgets take room, sets the row height, and
 * colors each text by the sign of its value. The red, green and grey colors are re-read from
 * UIManager's color refs on every SetData call.
 */
using BattleTech.UI.TMProWrapper;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
public class SGListViewItem : ListViewItem
{
	[SerializeField] private LocalizableText leftText;
	[SerializeField] private LocalizableText centerText;
	[SerializeField] private LocalizableText rightText;
	[SerializeField] private GameObject imageParent;
	[SerializeField] private Image image;
	[SerializeField] private GameObject progressBarParent;
	[SerializeField] private SGProgressBar progressBar;
	[SerializeField] private int textItemHeight;
	[SerializeField] private int imageItemHeight;
	private Color red;
	private Color green;
	private Color grey;

	public void SetData(SGListView.SGListViewData data)
	{
		UIColorRefs uiColorRefs = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs;
		red = uiColorRefs.GetUIColor(UIColor.Red);
		green = uiColorRefs.GetUIColor(UIColor.Green);
		grey = uiColorRefs.GetUIColor(UIColor.White);
		imageParent.SetActive(data.useIcon);
		// The row keeps the text height unless an icon is used; a progress bar alone does not
		// change the height.
		int itemHeight = this.textItemHeight;
		
		int widgetCount = 0;
		if (data.useIcon)
		{
			image.sprite = data.icon;
			itemHeight = this.imageItemHeight;
			widgetCount++;
		}

		progressBarParent.SetActive(data.useProgressBar);
		if (data.useProgressBar)
		{
			widgetCount++;
			progressBar.SetValue(data.progressBarValue, data.progressBarMax);
			progressBar.SetFillStyle(data.fillStyle);
			progressBar.DrawFillBar();
		} 
		
		// With no widgets all three texts show. One widget (icon or bar) hides the right text.
		// Both widgets also hide the center text, leaving only the left text.
		centerText.gameObject.SetActive(widgetCount < 2);
		rightText.gameObject.SetActive(widgetCount < 1);
		RectTransform rectTransform = this.gameObject.transform as RectTransform;
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, itemHeight);
		leftText.SetText(data.leftText);
		leftText.color = this.GetColor(data.leftValue);
		centerText.SetText(data.centerText);
		centerText.color = this.GetColor(data.centerValue);
		rightText.SetText(data.rightText);
		rightText.color = this.GetColor(data.rightValue);
	}

	/// <summary>
	/// Maps a value's sign to a color: -3 gives red, 5 gives green, and 0 gives the color read from
	/// UIColor.White.
	/// </summary>
	private Color GetColor(int val) {
		if (val < 0) {
			return red;
		}
		if (val > 0) {
			return green;
		}
		return grey;
	}
}
}
