/*
 * Skirmish detail view that exposes a bool ReadyStatusChange event and reacts to detail and mech
 * entry selection and to entry updates.
 */
using UnityEngine.Events;

namespace BattleTech.UI
{
    public interface IDetailSelectable
    {
        UnityEvent<bool> ReadyStatusChange { get; }

        void OnDetailSelected(SkirmishMenuDetailsEntry entry);

        void OnEntrySelected(SkirmishMechEntry entry);

        void OnEntryUpdate();
    }
}
