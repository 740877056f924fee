/*
 * Exposes two serialized localizable text references, left and right, with no behaviour of its
 * own.
 */
using UnityEngine;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using BattleTech.Data;
using ZENVORIA.Extensions;


public class DoubleTextEntry : MonoBehaviour {

    public LocalizableText left;
    public LocalizableText right;
}
