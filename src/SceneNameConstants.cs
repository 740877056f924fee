/// <summary>
/// Holds scene names as string constants, which the compiler copies into each referencing assembly,
/// so changing a value means rebuilding those assemblies; SIM_GAME_SCENE and SIM_GAME_LAUNCHER hold
/// the same string.
/// </summary>
public static class SceneNameConstants
{
    public const string INTERSITIAL_BRIEFING_SCENE = "Interstitial_Briefing";

    public const string INTERSTITIAL_UNLOAD_DATA = "Insterstitial_Cleanup";

    public const string STARTUP_SCENE = "Main";

    public const string MAIN_MENU_SCENE = "MainMenu";

    public const string SIM_GAME_SCENE = "SimGame";

    public const string STARTUP_TEST_SCENE = "TestStartup";

    public const string TEST_MENU_SCENE = "TestMenu";

    public const string SIM_GAME_LAUNCHER = "SimGame";

    public const string MISSION_RESULT_SCENE = "MissionResultLauncher";

    public const string INTRO_CINEMATIC_SCENE = "IntroCinematic";

    public const string EMPTY_SCENE = "Empty";
}
