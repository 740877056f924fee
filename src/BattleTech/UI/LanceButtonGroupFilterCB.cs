/*
 * Filter callback that receives whether the button is clicked.
 */
namespace BattleTech.UI
{
	public delegate void LanceButtonGroupFilterCB(bool isClicked);
}
