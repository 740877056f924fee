/*
 * Builds and accepts a contract for a given map and encounter with two fixed player lances. If any
 * of the map name, path or encounter id is empty, it substitutes a built-in test scene and
 * encounter. The contract type comes from a fixed integer lookup. The optional override is passed
 * to the contract and also supplies the map mood.
 */
using BattleTech.Framework;
using UnityEngine;

namespace BattleTech;

public static class ContractGenerator
{
    public static Contract Generate(GameInstance game, string mapName, string mapPath, string encounterGUID, ContractOverride contractOverride = null)
    {
        // All three values are replaced together, so a valid name with an empty path still loads
        // the test scene rather than mixing values.
        if (string.IsNullOrEmpty(mapName) || string.IsNullOrEmpty(mapPath) || string.IsNullOrEmpty(encounterGUID))
        {
            Debug.LogWarning("Contract Generator did not recieve a valid Encounter. Launching Developer Test Map.");
            mapName = "Developer Test";
            mapPath = "Assets/Scenes/TerrainMetaDataTest.unity";
            encounterGUID = "7b3603c6-46f6-455b-a8ff-91752cfbdf04";
        }

        ContractTypeValue contractTypeByInt = ContractTypeEnumeration.GetContractTypeByInt(3);
        Contract contract = new Contract(mapName, mapPath, encounterGUID, contractTypeByInt, game, contractOverride,
            null, false, -1, 0, null);
        // Two lance ids each receive four units, all of one mech definition, with the same four
        // pilot ids repeated across both lances.
        contract.Lances.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", "mechdef_panther_PNT-9R",
            "pilot_cvs1_bullhorn", UnitType.Mech);
        contract.Lances.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", "mechdef_panther_PNT-9R",
            "pilot_cvs2_gargoyle", UnitType.Mech);
        contract.Lances.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", "mechdef_panther_PNT-9R",
            "pilot_cvs3_myrmidon", UnitType.Mech);
        contract.Lances.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", "mechdef_panther_PNT-9R",
            "pilot_cvs4_overload", UnitType.Mech);
        contract.Lances.AddUnit("757173dd-b4e1-4bb5-9bee-d78e623cc867", "mechdef_panther_PNT-9R",
            "pilot_cvs1_bullhorn", UnitType.Mech);
        contract.Lances.AddUnit("757173dd-b4e1-4bb5-9bee-d78e623cc867", "mechdef_panther_PNT-9R",
            "pilot_cvs2_gargoyle", UnitType.Mech);
        contract.Lances.AddUnit("757173dd-b4e1-4bb5-9bee-d78e623cc867", "mechdef_panther_PNT-9R",
            "pilot_cvs3_myrmidon", UnitType.Mech);
        contract.Lances.AddUnit("757173dd-b4e1-4bb5-9bee-d78e623cc867", "mechdef_panther_PNT-9R",
            "pilot_cvs4_overload", UnitType.Mech);
        contract.Accept(false);
        // With no override, the mood is resolved from the map path alone with a null mood
        // argument.
        contract.mapMood = Contract.GetMood(mapPath,
            contractOverride != null ? contractOverride.mapMood : null);
        return contract;
    }
}
