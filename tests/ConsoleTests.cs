using BattleTech;
using UnityEngine;
using ZENVORIA;
using Xunit;
using Console = ZENVORIA.DebugConsole.DebugConsole;

namespace Tests
{
    public class ConsoleTests
    {
        public ConsoleTests() => EngineLoop.Reset();

        // The console evaluates its start-up script once DebugBridge hands it the SimpleSh engine, as typed input is.
        static void StartDebugBridgeWithConsoleScript(string script)
        {
            LazySingletonBehavior<Console>.Instance.scriptOnAwake = script;
            new GameObject("DebugBridge").AddComponent<DebugBridge>();
        }

        [Fact]
        public void ScriptBoundCommandRunsByItsName()
        {
            PlayerPrefs.SetString("CachedSettings", "stale");

            StartDebugBridgeWithConsoleScript("usersettings.clearcachedsettings");

            Assert.False(PlayerPrefs.HasKey("CachedSettings"));
        }

        [Fact]
        public void CommandNameIsLowerCasedAndAQuotedArgumentReachesItWhole()
        {
            const string key = "Debug.DebugBridge.DefaultSettingsFilePath";
            try
            {
                StartDebugBridgeWithConsoleScript("dbg.SetDefaultSettingsFile \"my settings.json\"");

                Assert.Equal("my settings.json", PlayerPrefs.GetString(key));
            }
            finally { PlayerPrefs.DeleteKey(key); }
        }

        [Fact]
        public void CommandsListsAGlobalCommandByItsMethodNameAndAScopedOneAfterItsScope()
        {
            var logged = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (message, stack, type) => logged.Add(message);
            Application.logMessageReceived += onLog;
            try
            {
                StartDebugBridgeWithConsoleScript("commands echo");
                Assert.Contains(logged, m => m.Contains("Echo [text]"));
                Assert.DoesNotContain(logged, m => m.Contains("echoEcho"));
                Assert.Contains("dbg.SetDefaultSettingsFile", DebugBridge.Commands("dbg.setdefault"));
            }
            finally { Application.logMessageReceived -= onLog; }
        }
    }
}
