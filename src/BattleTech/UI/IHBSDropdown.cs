/*
 * Dropdown that can be shown or hidden on request.
 */
namespace BattleTech.UI
{
    public interface IHBSDropdown
    {
        void HideDropdown();

        void ShowDropdown();
    }
}
