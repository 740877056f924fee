/*
 * A UI module that adds no members to UIModule; its attribute links it to a named prefab.
 */
using System;
using BattleTech.Framework;
using BattleTech.Save;
using BattleTech.UI.Tooltips;
using DG.Tweening;
using Harmony;
using ZENVORIA;
using ZENVORIA.Scripting;
using Localize;
using UnityEngine;
using Random = UnityEngine.Random;
using TMPro;


namespace BattleTech.UI {
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_UIParent")]
	public class SGUIParent : UIModule {
	}
}
