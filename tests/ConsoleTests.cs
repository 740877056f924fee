using System.Collections.Generic;
using System.Reflection;
using BattleTech;
using UnityEngine;
using ZENVORIA;
using Xunit;
using Console = ZENVORIA.DebugConsole.DebugConsole;

namespace Tests
{
    /// <summary>The debug console of a started game, used with the keyboard as a player uses it.</summary>
    public class ConsoleTests
    {
        static Console TheConsole => LazySingletonBehavior<Console>.Instance;

        // The code that the console compares the typed text with, read where the console reads it.
        static string UnlockCode => (string)typeof(Console).GetField("DEBUG_UNLOCK_CODE", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();

        static void Press(KeyCode key, params KeyCode[] held)
        {
            foreach (var modifier in held) Input.HoldKey(modifier);
            Input.PressKey(key);
            EngineLoop.RunFrame();
            foreach (var modifier in held) Input.ReleaseKey(modifier);
            EngineLoop.RunFrame();
        }

        static void Type(string text)
        {
            Input.TypeText(text);
            EngineLoop.RunFrame();
            Press(KeyCode.Return);
        }

        // Ctrl+Shift+Return twice within a second: the console waits for the unlock code.
        static void AskForTheCode()
        {
            Input.HoldKey(KeyCode.LeftControl);
            Input.HoldKey(KeyCode.LeftShift);
            Input.PressKey(KeyCode.Return);
            EngineLoop.RunFrame();
            Input.PressKey(KeyCode.Return);
            EngineLoop.RunFrame();
            Input.ReleaseKey(KeyCode.LeftControl);
            Input.ReleaseKey(KeyCode.LeftShift);
            EngineLoop.RunFrame();
        }

        /// <summary>The console's debug commands unlocked by their code, typed as the console asks for it.</summary>
        internal static void Unlock()
        {
            AskForTheCode();
            Type(UnlockCode);
        }

        /// <summary>
        /// The game started to its main menu on a machine where the console was never unlocked; the console unlocked with
        /// its code, opened with Ctrl+backquote (to its icon, then its one-line view) and Return put into its input box.
        /// </summary>
        static void OpenUnlocked()
        {
            Console.Lock();
            FrontEnd.StartToMainMenu();
            AskForTheCode();
            Type(UnlockCode);
            Press(KeyCode.BackQuote, KeyCode.LeftControl);
            Press(KeyCode.BackQuote, KeyCode.LeftControl);
            Press(KeyCode.Return);
        }

        static List<string> Logged(System.Action typing)
        {
            var logged = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => logged.Add(message);
            Application.logMessageReceived += onLog;
            try { typing(); }
            finally { Application.logMessageReceived -= onLog; }
            return logged;
        }

        [Fact]
        public void ConsoleOpensByItsKeysOnlyOnceTheRightCodeUnlocksItAndRunsTypedCommands()
        {
            try
            {
                Console.Lock();
                FrontEnd.StartToMainMenu();
                Press(KeyCode.BackQuote, KeyCode.LeftControl);
                Assert.True(TheConsole.IsHidden);

                AskForTheCode();
                Type("wrong");
                Press(KeyCode.BackQuote, KeyCode.LeftControl);
                Assert.False(Console.DebugCommandsUnlocked);
                Assert.True(TheConsole.IsHidden);

                Type(UnlockCode);
                Assert.True(Console.DebugCommandsUnlocked);
                Press(KeyCode.BackQuote, KeyCode.LeftControl);
                Assert.Equal(Console.WindowMode.Icon, TheConsole.mode);
                Press(KeyCode.BackQuote, KeyCode.LeftControl);
                Assert.Equal(Console.WindowMode.Mini, TheConsole.mode);

                Press(KeyCode.Return);
                var logged = Logged(() =>
                {
                    Type("echo Hello");
                    Type("help echo");
                    Type("nosuchcommand");
                    // A variable set on one line and read, alone or followed by text, on the next.
                    Type("g=Hi");
                    Type("echo $g");
                    Type("echo \"$g there\"");
                });
                Assert.Contains(logged, m => m.EndsWith(" Hello"));
                Assert.Contains(logged, m => m.Contains("'echo text' displays text in the console."));
                Assert.Contains(logged, m => m.Contains("Error invoking command: nosuchcommand"));
                Assert.Contains(logged, m => m.EndsWith(" Hi"));
                Assert.Contains(logged, m => m.EndsWith(" Hi there"));
                Assert.Contains(TheConsole.messages, m => m.fullText == "] echo Hello");
            }
            finally
            {
                Console.Lock();
                FreshProcess.ClearStore();
            }
        }

        [Fact]
        public void TypedCommandIsFoundByItsLowerCasedNameWithAQuotedArgumentWholeAndCommandsListsItsMatches()
        {
            const string key = "Debug.DebugBridge.DefaultSettingsFilePath";
            try
            {
                OpenUnlocked();
                PlayerPrefs.SetString("CachedSettings", "stale");
                var logged = Logged(() =>
                {
                    Type("usersettings.clearcachedsettings");
                    Type("dbg.SetDefaultSettingsFile \"my settings.json\"");
                    Type("commands echo");
                });
                Assert.False(PlayerPrefs.HasKey("CachedSettings"));
                Assert.Equal("my settings.json", PlayerPrefs.GetString(key));
                // A global command is listed by its method's name, a scoped one after its scope.
                Assert.Contains(logged, m => m.Contains("Echo [text]"));
                Assert.DoesNotContain(logged, m => m.Contains("echoEcho"));
                Assert.Contains("dbg.SetDefaultSettingsFile", DebugBridge.Commands("dbg.setdefault"));

                // Shift+Tab at the first of a command's completions steps back to the last, which Down takes and Return runs.
                Input.TypeText("usersettings.clear");
                EngineLoop.RunFrame();
                Input.HoldKey(KeyCode.LeftShift);
                Input.PressKey(KeyCode.Tab);
                EngineLoop.RunFrames(2);
                Input.ReleaseKey(KeyCode.LeftShift);
                Press(KeyCode.DownArrow);
                Press(KeyCode.Return);
                Assert.Contains(TheConsole.messages, m => m.fullText == "] usersettings.clearcustomunits");
            }
            finally
            {
                PlayerPrefs.DeleteKey(key);
                Console.Lock();
                // The command saved the prefs to disk, where the next start would read the file named and the unlocked
                // console: they are saved again without either.
                PlayerPrefs.Save();
                FreshProcess.ClearStore();
            }
        }
    }
}
