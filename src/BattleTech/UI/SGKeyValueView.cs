/*
 * Writes a key and a value into two text fields, skipping any field that is not assigned.
 */
using UnityEngine;

namespace BattleTech.UI
{


public class SGKeyValueView : MonoBehaviour
{

	[SerializeField]
	private TMProWrapper.LocalizableText Key;

	[SerializeField]
	private TMProWrapper.LocalizableText Value;

	public void SetData(string key, string value)
	{
		if (this.Key != null)
		{
			this.Key.SetText(key, new object[0]);
		}
		if (this.Value != null)
		{
			this.Value.SetText(value, new object[0]);
		}
	}

}
}
