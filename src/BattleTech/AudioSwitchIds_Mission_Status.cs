/*
 * Holds a fixed set of unsigned 32-bit identifiers, one per named state, as public static fields.
 * The class suffix matches the Mission_Status field of AudioSwitchTypes. Nothing here computes or
 * checks a value: callers read a field by name and pass its number on unchanged.
 */
namespace BattleTech
{
	public static class AudioSwitchIds_Mission_Status
	{
		public static uint ambient = 77978275u;

		public static uint ambient_hasmoved = 3832924867u;

		public static uint appearance = 3640731767u;

		public static uint argo = 3719694626u;

		public static uint Argo_TimeAdvancing = 4220654037u;

		public static uint arrival = 13604068u;

		/// <summary>
		/// The three background identifiers happen to be consecutive (377661589, 377661590,
		/// 377661591). That is not a pattern to rely on, so read the named field rather than adding
		/// an offset to background_1.
		/// </summary>
		public static uint background_1 = 377661589u;

		public static uint background_2 = 377661590u;

		public static uint background_3 = 377661591u;

		public static uint Barracks = 3254642680u;

		public static uint boss = 1560169506u;

		public static uint boss_end = 1765320760u;

		public static uint Captain_Quarters = 942220521u;

		public static uint character_creation_end = 3281012932u;

		public static uint character_creation_start = 3737141879u;

		public static uint combat = 2764240573u;

		public static uint Command_Center = 3929841832u;

		public static uint confirmation = 2520436614u;

		public static uint death = 779278001u;

		public static uint enemy_convoy_intercepted = 3439009300u;

		public static uint enemy_reinforcements = 3826151276u;

		public static uint Engineering = 4187178754u;

		public static uint escape = 3169107872u;

		/// <summary>
		/// The round identifiers are not in order. Round1 is 2226027388 and round2 is 2226027391,
		/// so round1 plus 1 gives 2226027389, which matches no field here. Pick the round's field
		/// by name, not by arithmetic on a round number.
		/// </summary>
		public static uint extraction_round1 = 2226027388u;

		public static uint extraction_round2 = 2226027391u;

		public static uint extraction_round3 = 2226027390u;

		public static uint extraction_round4 = 2226027385u;

		public static uint Farah = 2691329991u;

		public static uint friendly_convoy_intercepted = 611517997u;

		public static uint friendly_reinforcements = 1745507133u;

		public static uint GC_END = 2384859853u;

		public static uint get_to_zone = 969893322u;

		public static uint in_menus = 2825603749u;

		public static uint jump_travel = 3976863392u;

		public static uint last_enemy_standing = 2790470699u;

		public static uint last_friendly_standing = 525817416u;

		public static uint last_wave = 3118698011u;

		public static uint leopard = 3403301544u;

		public static uint Mech_Bay = 3337775555u;

		public static uint memorial = 390264551u;

		public static uint Navigation = 1082482811u;

		public static uint Oliviera = 1729126024u;

		public static uint pause = 3092587493u;

		public static uint retreat = 3967984634u;

		public static uint skills = 2368840039u;

		public static uint stress = 3840192365u;

		public static uint Sumire = 149009876u;

		public static uint victory = 2716678721u;

		public static uint wrap_up = 4284749111u;

		public static uint Yang = 2189599938u;
	}
}
