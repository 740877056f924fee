/*
 * Asset describing one set of damage visuals: its damage category, a display name, a time stamp
 * string, up to three rubble pile objects, and four effect objects for collapse and for small,
 * medium or large partial damage. OnValidate, which the Unity editor calls when the script loads
 * or an inspector value changes, fills in a placeholder when the name is empty.
 */
using System;
using UnityEngine;

public class DamageAssetGroup : ScriptableObject
{
    public DamageType type;
    public Name setName;
    public string timeStamp;
    public RubblePiles rubblePiles;
    public RubbleVFX rubbleVFX;

    public enum DamageType
    {
        /// <summary>
        /// Unity stores enum fields by their integer value, so inserting or reordering members
        /// changes the category that saved assets read back. UNDEFINED is zero and therefore the
        /// default.
        /// </summary>
        UNDEFINED,
        generic,
        smallStone,
        medStone,
        largeStone,
        smallMetal,
        medMetal,
        largeMetal,
        smallMixed,
        medMixed,
        largeMixed,
        smallStoneFire,
        medStoneFire,
        largeStoneFire,
        smallMetalFire,
        medMetalFire,
        largeMetalFire,
        smallMixedFire,
        medMixedFire,
        largeMixedFire,
        giantMixed,

    };

    [Serializable]
    public struct Name
    {   
        public string name;
        public Name(string n)
        {
            name = "";
        }
    }


    [Serializable]
    public struct RubblePiles
    {
        public UnityEngine.Object pileA;
        public UnityEngine.Object pileB;
        public UnityEngine.Object pileC;
        public RubblePiles(string n)
        {
            pileA = null; pileB = null; pileC = null;
        }
    }

    [Serializable]
    public struct RubbleVFX
    {
        public UnityEngine.Object collapseEffect;
        public UnityEngine.Object partialdamageSmall;
        public UnityEngine.Object partialdamageMedium;
        public UnityEngine.Object partialdamageLarge;
        public RubbleVFX(string n)
        {
            collapseEffect = null;
            partialdamageSmall = null;
            partialdamageMedium = null;
            partialdamageLarge = null;
        }
    }

    public void OnValidate()
    {
        if( setName.name == "")
        {
            setName.name = "NEEDS NAME";
        }   
    }

}
