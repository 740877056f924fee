namespace BattleTech
{
    /// <summary>
    /// Switch values of the surface_type group, one per AudioSwitch_surface_type name; each id is the
    /// sound engine's hash of the lower-case name, as for the groups above.
    /// </summary>
    public static class AudioSwitchIds_surface_type
    {
        public static uint dirt = 2195636714u;
        public static uint metal = 2473969246u;
        public static uint snow = 787898836u;
        public static uint wood = 2058049674u;
        public static uint brush = 642005199u;
        public static uint concrete = 841620460u;
        public static uint debris_glass = 4092644289u;
        public static uint gravel = 2185786256u;
        public static uint ice = 344481046u;
        public static uint lava = 540301611u;
        public static uint mud = 712897245u;
        public static uint sand = 803837735u;
        public static uint water_deep = 2082395343u;
        public static uint water_shallow = 122593115u;
        public static uint mech_internal_structure = 278987928u;
        public static uint mech_critical_hit = 3802022500u;
    }
}
