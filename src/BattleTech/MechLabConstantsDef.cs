/*
 * Holds mech lab values as public fields with no logic: tech-point and cost numbers for structure
 * and component repair, install work per component category, uninstall work, zero-structure
 * modifiers and lance drop tonnage brackets.
 */
namespace BattleTech
{
    public class MechLabConstantsDef
    {
        /// <summary>
        /// This is a float, unlike the other tech-point fields, which are int.
        /// </summary>
        public float StructureRepairTechPoints;
        public int StructureRepairCost;
        public int ComponentRepairTechPoints;
        public int ComponentRepairCost;
        public int BallisticInstallTechPoints;
        public int BallisticInstallCost;
        public int MissileInstallTechPoints;
        public int MissileInstallCost;
        public int EnergyInstallTechPoints;
        public int EnergyInstallCost;
        public int APInstallTechPoints;
        public int APInstallCost;
        public int AmmoInstallTechPoints;
        public int AmmoInstallCost;
        public int JumpJetInstallTechPoints;
        public int JumpJetInstallCost;
        public int HeatSinkInstallTechPoints;
        public int HeatSinkInstallCost;
        public int ArmorInstallTechPoints;
        public int ArmorInstallCost;
        public int OtherInstallTechPoints;
        public int OtherInstallCost;
        public int UninstallTechPoints;
        /// <summary>
        /// Both zero-structure modifiers are floats; this class stores them but applies neither.
        /// </summary>
        public float ZeroStructureCBillModifier;
        public float ZeroStructureTechPointModifier;
        public int[] LanceDropTonnageBrackets;
    }
}
