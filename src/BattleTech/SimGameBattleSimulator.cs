using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Resolves a contract without combat: rates the lance against the contract's difficulty and
    /// gives the range of damage each side takes.
    /// </summary>
    public static class SimGameBattleSimulator
    {
        public enum Results
        {
            Catastrophe,
            Failure,
            Good_Faith_Retreat,
            Partial_Success,
            Success,
            Complete_Success
        }

        /// <summary>C-Bill value of a lance per point of power (same 1-10 scale as difficulty).</summary>
        public const float CBILLS_PER_POWER = 2000000f;

        /// <summary>Tons of a lance per point of tonnage rating.</summary>
        public const float TONS_PER_RATING = 40f;

        public static int GenerateLancePower(float lanceValue, StringBuilder log)
        {
            int power = Mathf.Clamp(Mathf.RoundToInt(lanceValue / CBILLS_PER_POWER), 1, 10);
            if (log != null)
            {
                log.AppendFormat("Lance value {0:n0} gives power {1}\n", lanceValue, power);
            }
            return power;
        }

        /// <summary>
        /// Rating from the lance's total tonnage; avgWeight gets the mean tonnage of the mechs.
        /// </summary>
        public static int GetLanceTonnageRating(SimGameState sim, List<MechDef> mechs, out float avgWeight)
        {
            float total = 0f;
            int count = 0;
            foreach (MechDef mech in mechs)
            {
                if (mech == null || mech.Chassis == null)
                {
                    continue;
                }
                total += mech.Chassis.Tonnage;
                count++;
            }
            avgWeight = count > 0 ? total / count : 0f;
            return count > 0 ? Mathf.Clamp(Mathf.RoundToInt(total / TONS_PER_RATING), 1, 10) : 0;
        }

        /// <summary>
        /// Least fraction of armour and structure lost for a relative difficulty (enemy strength
        /// minus own strength); an even fight costs 20%.
        /// </summary>
        public static float GetMinDamage(float relativeDifficulty)
        {
            return Mathf.Clamp01(0.2f + 0.08f * relativeDifficulty);
        }

        public static float GetMaxDamage(float relativeDifficulty)
        {
            return Mathf.Clamp01(GetMinDamage(relativeDifficulty) + 0.3f);
        }

        /// <summary>
        /// Ends a contract with the outcome chosen instead of a fight, as the contract resolves a simulated one: the
        /// deployed lance and no enemies on the field, the success outcomes a victory, a good-faith retreat a retreat
        /// and the rest a defeat; the sim then pays it out.
        /// </summary>
        public static void ResolveBattle(SimGameState sim, Contract contract, LanceConfiguration lance, Results result)
        {
            contract.SetLanceConfiguration(lance);
            contract.Accept();
            contract.StartProgress();
            contract.SimulatedResult = result;
            contract.SimulatedEnemies = new List<UnitResult>();
            foreach (SpawnableUnit unit in lance.GetLanceUnits(TeamDefinition.Player1TeamDefinitionGuid))
            {
                Pilot pilot = sim.PilotRoster.FirstOrDefault(p => p.pilotDef.Description.Id == unit.PilotId) ?? sim.Commander;
                contract.PlayerUnitResults.Add(new UnitResult(unit.Unit, pilot));
            }
            MissionResult mission = result >= Results.Partial_Success ? MissionResult.Victory : result == Results.Good_Faith_Retreat ? MissionResult.Retreat : MissionResult.Defeat;
            contract.CompleteContract(mission, result == Results.Good_Faith_Retreat);
            sim.OnCompleteContract(contract);
        }
    }
}
