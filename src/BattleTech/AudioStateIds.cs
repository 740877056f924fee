/*
 * Holds numeric audio state identifiers, with one static class per state group listing the IDs of
 * that group's values. AudioStateTypes lists the group IDs themselves, and its names line up with
 * the value classes, for example mech_engine_damage with AudioStateIds_mech_engine_damage. Every
 * field is a mutable public static uint, so reassigning one affects all readers of that field but
 * no same-valued field in another class.
 */
namespace BattleTech
{
    public static class AudioStateIds_atmosphere 
    {
        public static uint atmosphere_low = 1069886618u;
        public static uint atmosphere_normal = 2637591973u;
        /// <summary>
        /// Every state group in this file declares None with the same number, 748895195, so that
        /// number alone does not tell which group it came from.
        /// </summary>
        public static uint None = 748895195u;
    }

    public static class AudioStateIds_biom
    {
        public static uint None = 748895195u;
        public static uint rain = 2043403999u;
        public static uint snow = 787898836u;
        public static uint sunlight = 2940439435u;
        public static uint sunlight_dappled = 2151547322u;
    }

    public static class AudioStateIds_dialog_radio_yesno
    {
        public static uint None = 748895195u;
        public static uint radio_no = 3547511324u;
        public static uint radio_yes = 3553635542u;
    }

    public static class AudioStateIds_mech_engine_damage
    {
        /// <summary>
        /// The a_, b_ and c_ prefixes put the damage levels in order from normal to bad when the
        /// names are sorted; the IDs themselves follow no such order.
        /// </summary>
        public static uint a_mech_engine_damage_normal = 2473712657u;
        public static uint b_mech_engine_damage_mild = 2548784045u;
        public static uint c_mech_engine_damage_bad = 1283710787u;
        public static uint None = 748895195u;
    }

    public static class AudioStateIds_music_states
    {
        public static uint Biome = 835576787u;
        public static uint Cinematic = 1838596016u;
        public static uint Menu = 2607556080u;
        public static uint Mission = 375726501u;
        public static uint None = 748895195u;
    }

    public static class AudioStateIds_Player_State
    {
        public static uint alive = 655265632u;
        public static uint dead = 2044049779u;
        public static uint None = 748895195u;
    }

    public static class AudioStateIds_under_water
    {
        public static uint None = 748895195u;
        public static uint underwater_no = 2311510956u;
        public static uint underwater_yes = 2851086918u;
    }

    /// <summary>
    /// Music_State pairs with AudioStateIds_music_states despite the different case and the plural
    /// in the class name.
    /// </summary>
    public static class AudioStateTypes
    {
        public static uint ambiences = 1017660616u;
        public static uint atmosphere = 2145253833u;
        public static uint dialog_radio_yesno = 649810696u;
        public static uint mech_engine_damage = 2172681861u;
        public static uint under_water = 447521081u;
        public static uint Music_State = 3826569560u;
        public static uint Player_State = 4071417932u;
    }

}
