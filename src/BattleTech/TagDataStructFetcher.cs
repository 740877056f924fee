/*
 * Resolves a tag id to a TagDataStruct from the metadata database and is bound for scripts under
 * the name TDSF, so a reference such as TDSF[PLANET_KURITA] can be looked up from a context. Two
 * script-bound test methods exercise direct fetching and lookup through the active context.
 */
using BattleTech.Data;
using BattleTech.StringInterpolation;
using ZENVORIA.Scripting;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech {
    [ScriptBinding("TDSF")]
    public class TagDataStructFetcher : IToolTipStructFetcher<TagDataStruct>
    {
        public TagDataStruct GetItem(string id, bool showMissingTags)
        {
            Tag_MDD tagData = MetadataDatabase.Instance.GetTagIfExists(id);

            // A missing tag still yields a struct. It is marked important, is visible only when
            // showMissingTags is true, and carries error text naming the id in its name, friendly
            // name and description.
            if (tagData == null)
            {
                string errorName = "ERROR_TAG_NOT_IN_MDDB_" + id;
                string friendlyName = errorName;
                string description = @"ERROR. TAG " + id + " IS NOT IN THE METADATA DATABASE.";

                return new TagDataStruct(
                    id,
                    showMissingTags,
                    true,
                    errorName,
                    friendlyName,
                    description
                    );
            }

            // A found tag copies visibility, importance, name, friendly name and description
            // straight from the database record.
            return new TagDataStruct(
                id,
                tagData.PlayerVisible,
                tagData.Important,
                tagData.Name,
                tagData.FriendlyName,
                tagData.Description
                );
        }

        [ScriptBinding("", "testFetcher")]
        public static void TestFetcher()
        {
            TagDataStructFetcher fetcher = new TagDataStructFetcher();

            TagDataStruct newData = fetcher.GetItem("TEST_TAG_NAME", true);

            Debug.Log("got tag data struct " + newData.ToToolTipString().ToString(true));
        }

        [ScriptBinding("", "testFetcherInContext")]
        public static void TestFetcherInContext()
        {
            GameContext context = UnityGameInstance.BattleTechGame.GetActiveContext();
            if (context == null)
            {
                Debug.LogError("No context");
                return;
            }

            // Resolves a TDSF[id] reference through the interpolator against the active context.
            object tagDataStruct = BattleTech.StringInterpolation.Interpolator.LookupObjectByStringFromContext(
                "TDSF[PLANET_KURITA]",
                context
                );

            if (tagDataStruct == null)
            {
                Debug.LogError("got no object");
                return;
            }

            TagDataStruct newData = tagDataStruct as TagDataStruct;

            Debug.LogError("got TDS: " + newData.ToToolTipString().ToString(true));
        }
    }
}
