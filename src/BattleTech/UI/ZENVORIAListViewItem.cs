/*
 * A list row that records its current position in the owning list as ItemIndex.
 */
using System;

namespace BattleTech.UI;

[Serializable]
public class ZENVORIAListViewItem : ZENVORIAViewItem
{
	public int ItemIndex { get; set; }
}
