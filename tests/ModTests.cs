using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech;
using BattleTech.Data;
using BattleTech.ModSupport;
using BattleTech.UI;
using UnityEngine;
using Xunit;
using ZENVORIA;

namespace Tests
{
    public class ModTests
    {
        /// <summary>A mod as a player installs it: a folder in the mods folder with its mod.json and the files it names.</summary>
        static void Install(string name, string modJson, params (string file, string text)[] files)
        {
            string folder = Path.Combine(ModLoader.ModsDirectory, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, ModLoader.MOD_JSON), modJson);
            foreach (var (file, text) in files) File.WriteAllText(Path.Combine(folder, file), text);
        }

        static string Shipped(string path) => File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "data", path));

        /// <summary>The program started (as a new process) to its main menu, and its Mods button pressed.</summary>
        static ModManagerScreen OpenMods()
        {
            FreshProcess.ClearMetadataDatabase();
            FrontEnd.StartToMainMenu().ReceiveButtonPress("Mods");
            EngineLoop.RunFrames(2);
            return FrontEnd.UI.GetFirstModule<ModManagerScreen>();
        }

        /// <summary>The rows of the screen's list, by mod name, and whether each is flagged as failed.</summary>
        static Dictionary<string, bool> Listed(ModManagerScreen screen) =>
            FrontEnd.Field<ModManagerListView>(screen.installedModsPanel, "modsList").DataSource.ToDictionary(m => m.Name, m => m.FailedToLoad);

        static void Save(ModManagerScreen screen)
        {
            screen.ReceiveButtonPress("save");
            FrontEnd.Click(FrontEnd.PopupButtons()[0]);
        }

        [Fact]
        public void TheModsScreenListsAndFlagsTheInstalledModsAndSwitchingOneOffTakesItsDefsOutAtTheNextStart()
        {
            // The base mod's first def can't be read; its other defs are written all the same.
            Install("Base", "{ \"Name\": \"Base\", \"Version\": \"1.0\", \"Manifest\": [ { \"Type\": \"WeaponDef\", \"Path\": \"torn.json\" }, { \"Type\": \"WeaponDef\", \"Path\": \"laser.json\" }, { \"Type\": \"MechDef\", \"Path\": \"mech.json\" } ] }",
                ("torn.json", "{ \"Description\": "),
                ("laser.json", Shipped("weapon/Weapon_Laser_SmallLaser.json").Replace("Weapon_Laser_SmallLaser", "Weapon_Laser_ModLaser")),
                ("mech.json", Shipped("mech/mechdef_trainer_TRN-1.json").Replace("mechdef_trainer_TRN-1", "mechdef_mod_TRN-1M")));
            Install("Addon", "{ \"Name\": \"Addon\", \"DependsOn\": [ \"Base\" ] }");
            Install("Broken", "{ \"Name\": \"Broken\", ");
            Install("Orphan", "{ \"Name\": \"Orphan\", \"DependsOn\": [ \"Missing\" ] }");
            try
            {
                // Mods are off: the screen lists all four, the unreadable one flagged, and the patching library's version.
                var screen = OpenMods();
                Assert.Equal(new Dictionary<string, bool> { ["Addon"] = false, ["Base"] = false, ["Orphan"] = false, ["Broken"] = true }, Listed(screen));
                Assert.NotEqual("Harmony Version: none", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(screen, "harmonyVersion").text);
                FrontEnd.Click(FrontEnd.Field<HBSDOTweenToggle>(screen, "modsEnabledToggleBox"));
                screen.ToggleModsEnabled();
                Save(screen);

                // At the next start the mods are on: the one whose dependency is missing is flagged too, and the base mod's
                // weapon and mech are in the metadata database.
                screen = OpenMods();
                Assert.Equal(new[] { "Base", "Addon" }, ModLoader.ActiveModDefs);
                Assert.Equal(new Dictionary<string, bool> { ["Addon"] = false, ["Base"] = false, ["Orphan"] = true, ["Broken"] = true }, Listed(screen));
                Assert.NotNull(MetadataDatabase.Instance.GetWeaponDef("Weapon_Laser_ModLaser"));
                Assert.NotNull(MetadataDatabase.Instance.GetUnitDefByUnitDefID("mechdef_mod_TRN-1M"));

                // Switching the base mod off switches off the mod that depends on it; at the next start neither is active.
                var row = FrontEnd.Field<ModManagerListView>(screen.installedModsPanel, "modsList").GetViewFromData(ModLoader.ModDefs["Base"]);
                FrontEnd.Click(FrontEnd.Field<HBSDOTweenToggle>(row, "toggleBox"));
                row.ToggleItemEnabled();
                Assert.False(screen.tempLoadedMods["Addon"]);
                Save(screen);
                OpenMods();
                Assert.Empty(ModLoader.ActiveModDefs);
                Assert.Null(MetadataDatabase.Instance.GetWeaponDef("Weapon_Laser_ModLaser"));
            }
            finally
            {
                Directory.Delete(ModLoader.ModsDirectory, true);
                PlayerPrefs.DeleteKey(ModLoader.MODS_ENABLED_PREF);
                BattleTech.Save.ActiveOrDefaultSettings.LocalSettings.loadedMods.Clear();
                BattleTech.Save.ActiveOrDefaultSettings.SaveUserSettings();
                FreshProcess.ClearStore();
                FreshProcess.ClearQuit();
            }
        }
    }
}
