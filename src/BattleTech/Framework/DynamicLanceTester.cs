/*
 * Unity component holding inputs for a lance test: a lance override, lance def id, required and
 * excluded lance tags, and difficulty.
 */
using ZENVORIA.Collections;
using BattleTech.Data;
using UnityEngine;

namespace BattleTech.Framework
{
    public class DynamicLanceTester : MonoBehaviour
    {
        public LanceOverride lanceOverride;

        public string lanceDefID = "Tagged";

        public TagSet requiredTagsOnLance = new TagSet(BattletechConstants.LanceTags);
        public TagSet excludedTagsOnLance = new TagSet(BattletechConstants.LanceTags);

        public int difficulty = 5;
    }
}
