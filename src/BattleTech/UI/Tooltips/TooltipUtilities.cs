using BattleTech.StringInterpolation;
using System;
using Localize;
using UnityEngine;

namespace BattleTech.UI.Tooltips
{
    public static class TooltipUtilities
    {
        static ulong nextTooltipID = 2; // We start at 2 because 0 and 1 are special and do not mean (not found) or (fog of war data) respectivly
        public const uint UINT_INVALID_ID = 0U;
        public const ulong INVALID_ID = 0UL;
        public const ulong MAX_ID = uint.MaxValue; // 2^32 - 1
        const int SHIFT_AMOUNT = 32;
        
        public static void AssignID(ITooltip tooltip)
        {
            if (tooltip == null)
            {
                Debug.LogError("null tooltip provided");
                return;
            }

            // This check only logs. The ID is still assigned and the counter still advances.
            if (nextTooltipID > MAX_ID)
            {
                Debug.LogError("Number of tooltip components exceeded max values!");
            }

            // The tooltip number goes in the upper 32 bits, leaving the lower 32 for sub-IDs. For
            // example, counter 4 gives 4 << 32 = 17179869184.
            tooltip.ID = nextTooltipID << SHIFT_AMOUNT;
            nextTooltipID++;
        }

        /// <summary>
        /// Given an ID given to a component by an ITooltip parent, get the Component's numerical ID
        /// </summary>
        public static uint GetComponentID(ulong id)
        {
            // Upper 32 bits. For example, 17179869189 (4 << 32 plus 5) gives 4.
            return (uint)(id >> SHIFT_AMOUNT);
        }
        /// <summary>
        /// Given an ID given to a component by an ITooltip parent, get the parent's ID of the component
        /// </summary>
        public static uint GetComponentSubID(ulong id)
        {
            // Lower 32 bits. For example, 17179869189 gives 5.
            return (uint)(MAX_ID & id);
        }

        // Retrieves the current game context
        public static GameContext GetGameContext()
        {
            // With no game instance this logs an error and returns null, so callers must handle
            // null.
            if (UnityGameInstance.HasInstance && UnityGameInstance.BattleTechGame != null)
            {
                return UnityGameInstance.BattleTechGame.GetActiveContext();
            }
            else
            {
                Debug.LogError(("TooltipUtilities found no active Context!"));
                return null;
            }
        }

        // Transfers into the new context system a problem with the current two context object systems.
        // Away with the StringInterpolation.ContextObject.GetString goes into the String Tables to grab the correct strings
        public static object GetContextItem(string objectTagString)
        {
            return GetContextItem(GetGameContext(), objectTagString);
        }
        public static object GetContextItem(GameContext gameContext, string objectTagString)
        {
            object contextItem = null;
            // A null context returns null without logging. Only a failed lookup logs.
            if (gameContext == null) { return contextItem; }

            // Lookup the item listed in the tooltipstring
            contextItem = Interpolator.LookupObjectByStringFromContext(objectTagString, gameContext);

            if (contextItem == null)
            {
                Debug.LogError($"TextTooltip not able to find object with objectTagString {objectTagString}");
            }
            return contextItem;
        }

        // Generates a string that can be parsed to lookup or call these objects in the context
        public static Text GetGameContextTooltipString(string contextItem, string textToDisplay)
        {
            // For example, ("DM.PilotDefs[tooltip_pilot]", "Tooltip") gives
            // "[[DM.PilotDefs[tooltip_pilot], Tooltip]]", the form the test descriptions embed.
            return new Text("[[{0}, {1}]]", contextItem, textToDisplay);
        }

        public static ZENVORIATooltipStateData GetStateDataFromObject(object def)
        {
            var stateData = new ZENVORIATooltipStateData();
            stateData.SetObject(def);
            return stateData;
        }

        ////// Handling for being handed a data object instead of a BaseDescriptionDef
        // Extension Methods
        public static ZENVORIATooltipStateData GetTooltipStateData(this object def)
        {
            var stateData = new ZENVORIATooltipStateData();
            stateData.SetObject(def);
            return stateData;
        }

        public static BaseDescriptionDef ConvertDataToDescriptionDef(TagDataStruct tdData)
        {
            // Every converted tag shares the id "TDConversion" and has no icon.
            return new BaseDescriptionDef("TDConversion", tdData.FriendlyName, tdData.DescriptionTag, null);
        }

        public static object MechComponentDefHandlerForTooltip(MechComponentDef baseDef)
        {
            // Types are matched exactly, so subclasses of the listed types fall through to null. A
            // WeaponDef is returned as is. The other listed types come back as a new
            // MechComponentDef built from the original.
            Type compType = baseDef.GetType();

            if (compType.Equals(typeof(WeaponDef))){
                return (WeaponDef)baseDef;
            } else if (compType.Equals(typeof(MechComponentDef))
                ||compType.Equals(typeof(HeatSinkDef))
                ||compType.Equals(typeof(JumpJetDef))
                ||compType.Equals(typeof(AmmunitionBoxDef))
                ||compType.Equals(typeof(UpgradeDef))
                ||compType.Equals(typeof(StatUpgradeDef))){
                return new MechComponentDef(baseDef);
            }

            return null;
        }
    }
}
