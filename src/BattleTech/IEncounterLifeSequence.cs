/*
 * Declares the encounter lifecycle interface: a combat state getter and setter plus callbacks for
 * starting, active, inactive and finished phases.
 */
namespace BattleTech
{
    public interface IEncounterLifeSequence
    {
        CombatGameState Combat { get; }

        void SetCombat(CombatGameState combat);

        void OnStarting();

        void OnEnterActive();

        void OnExitActive();

        void OnEnterInactive();

        void OnEnterFinished();
    }
}
