/*
 * Holds battle-simulation and debug settings as public fields with no behavior; unset fields read
 * as zero, false or null.
 */
namespace BattleTech
{
    public class SimDebugConstantsDef
    {
        /// <summary>
        /// Five outcome groups follow: Success, Partial, Faithful, Failure and Catastrophe. Each
        /// has the same four fields in the same order: bonus objectives, damage, enemy damage and a
        /// description string.
        /// </summary>
        public float BattleSimSuccessBonusObjectives;

        public float BattleSimSuccessDamage;

        public float BattleSimSuccessEnemyDamage;

        public string BattleSimSuccessDesc;

        public float BattleSimPartialBonusObjectives;

        public float BattleSimPartialDamage;

        public float BattleSimPartialEnemyDamage;

        public string BattleSimPartialDesc;

        public float BattleSimFaithfulBonusObjectives;

        public float BattleSimFaithfulDamage;

        public float BattleSimFaithfulEnemyDamage;

        public string BattleSimFaithfulDesc;

        public float BattleSimFailureBonusObjectives;

        public float BattleSimFailureDamage;

        public float BattleSimFailureEnemyDamage;

        public string BattleSimFailureDesc;

        public float BattleSimCatastropheBonusObjectives;

        public float BattleSimCatastropheDamage;

        public float BattleSimCatastropheEnemyDamage;

        public string BattleSimCatastropheDesc;

        public float BattleSimLancePowerDenom;

        public float BattleSimPilotPowerDenom;

        public float BattleSimDamageTotalDenom;

        public float BattleSimDamagePercentEnemy;

        public float BattleSimBaseDamage;

        public float BattleSimDamageDiffMod;

        public int BattleSimSucessLostUnitCap;

        public int BattleSimGoodFaithLostUnitCap;

        public string[] NonCampaignStartingTags;

        public bool SimAutoWin;

        public bool AllowSimGameNoUIMode;

        public string[] StartingDebugLance;

        /// <summary>
        /// These six flashpoint fields have the same names and types as fields of
        /// FlashpointConstantsDef. The classes share no code, so each instance keeps its own
        /// values.
        /// </summary>
        public int MaxActiveFlashpoints;

        public int InitialFlashpointMinCooldown;

        public int InitialFlashpointMaxCooldown;

        public int FlashpointMinCooldown;

        public int FlashpointMaxCooldown;

        public int MaxGenFlashpointsPerDay;

        /// <summary>
        /// CareerModeConstantsDef and StoryConstantsDef also declare this field, as separate fields
        /// of their own.
        /// </summary>
        public string[] StartingArgoUpgrades;
    }
}
