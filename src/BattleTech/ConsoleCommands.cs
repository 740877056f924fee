using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using System;

namespace BattleTech
{
    /// <summary>
    /// Console commands. These all have the [ScriptBinding] attribute, so they are available to C# console or via script using the DebugBridge class.
    /// </summary>
    [ScriptBinding("")]
    public static class ConsoleCommands
    {
        /// <summary>
        /// Help attribute to be applied to each command in order to provide help for the command.
        /// </summary>
        [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
        private class HelpAttribute : System.Attribute
        {
            /// <summary>
            /// Help text attached to a command. Echo supplies its help through ScriptBinding
            /// instead.
            /// </summary>
            public string help = string.Empty;

            public HelpAttribute(string help)
            {
                this.help = help;
            }
        }

        // echo
        [ScriptBinding("", "'echo text' displays text in the console.")]
        public static void Echo(string text)
        {
            logger.Log(text);
        }

        // quit
        [ScriptBinding]
        [Help("'quit' closes a standalone application (not editor).")]
        public static void Quit()
        {
            LazySingletonBehavior<UnityGameInstance>.Instance.ShutdownGame();
        }

        // restart
        [ScriptBinding]
        [Help("'restart' loads the main menu scene.")]
        public static void Restart()
        {
            CombatGameState.ShutdownCombatState(true);
            LevelLoader.LoadScene("MainMenu", null);
        }

        // commands
        [ScriptBinding]
        [Help("'commands' or 'commands match' where match is a potential command.")]
        public static void Commands(string match = "")
        {
            logger.Log(DebugBridge.Commands(match));
        }

        // help
        [ScriptBinding]
        [Help("'help 'commands'' or use 'commands' for a list of commands.")]
        public static void Help(string method = "")
        {
            logger.Log(DebugBridge.Help(method));
        }

		// version
		[ScriptBinding("version", "Prints the current version number", AutoRun=true)]
		public static void Version()
		{
			logger.Log(VersionInfo.GetFormattedName());
			VersionInfo.PutBuildInfoIntoClipboard();
		}

        // superTravel
        [ScriptBinding]
        [Help("'supertravel' or 'supertravel true/false' where enable is a true or false value.")]
        public static void SuperTravel(bool enable = true)
        {
            logger.Log(DebugBridge.SuperTravel(enable));
        }

        /// <summary>
        /// A static initializer runs before this field is first read, so commands above can log
        /// even though it is declared last.
        /// </summary>
        private static readonly ILog logger = Logger.GetLogger("CONSOLE");
    }
}
