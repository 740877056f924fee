namespace BattleTech.Common.Models
{
    /// <summary>
    /// The lobby options a host advertises; the game browser sorts and filters by them.
    /// </summary>
    public class NetworkGameSettings
    {
        public string Name { get; set; }
        public string MapName { get; set; }
        public string LanceBudget { get; set; }
        public short PhaseTimeLimit { get; set; }
        public short RoundLimit { get; set; }
        public bool RequiresFullLance { get; set; }
        public bool StockMechsOnly { get; set; }
        public bool PasswordLocked { get; set; }
    }
}
