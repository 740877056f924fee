/*
 * Shows one possible result of a simulated battle as a button and reports that result when
 * pressed. Initialize picks the sprite at the result's index in resultList, writes the header from
 * the enum name, the description, and three percentage lines, and keeps the callback.
 * OnButtonPress hands the stored result to that callback.
 */
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Localize;

namespace BattleTech.UI {
    public class SGSimBattleButton : MonoBehaviour {
        /// <summary>
        /// Paired lists: resultSprites[i] is the sprite for resultList[i].
        /// </summary>
        [SerializeField] private List<SimGameBattleSimulator.Results> resultList;
        [SerializeField] private List<Sprite> resultSprites;
        [SerializeField] private Image typeImage;
        [SerializeField] private LocalizableText header;
        [SerializeField] private LocalizableText description;

        [SerializeField] private LocalizableText bonusObjectiveHeader;
        [SerializeField] private LocalizableText bonusObjectiveValue;
        [SerializeField] private LocalizableText teamDamageHeader;
        [SerializeField] private LocalizableText teamDamageValue;
        [SerializeField] private LocalizableText enemyDamageHeader;
        [SerializeField] private LocalizableText enemyDamageValue;

        SimGameBattleSimulator.Results resultType;

        UnityAction<SimGameBattleSimulator.Results> cb;

        public void Initialize(SimGameBattleSimulator.Results resultType, string description, float objectiveChance, float teamDamage, float enemyDamage, UnityAction<SimGameBattleSimulator.Results> callback) {

            this.resultType = resultType;
            // The result must appear in resultList, and resultSprites needs an entry at that
            // index.
            typeImage.sprite = resultSprites[resultList.IndexOf(resultType)];
            this.description.SetText(description);
            // Underscores in the enum name become spaces, so a name like A_B shows as "A B".
            this.header.SetText(resultType.ToString().Replace('_', ' '));
            this.bonusObjectiveHeader.SetText("Bonus Objectives:");
            // Each value is passed with a {0:P} pattern, which in .NET percent formatting shows
            // 0.15 as 15.00 with a percent sign.
            this.bonusObjectiveValue.SetText("{0:P}", objectiveChance);
            this.teamDamageHeader.SetText("Damage Receieved Modifier: ");
            this.teamDamageValue.SetText("{0:P}", teamDamage);
            this.enemyDamageHeader.SetText("Damage Dealt Modifier: ");
            this.enemyDamageValue.SetText("{0:P}", enemyDamage);

            cb = callback;
        }

        /// <summary>
        /// The string argument is ignored; with no callback set, pressing does nothing.
        /// </summary>
        public void OnButtonPress(string value) {
            if (cb != null)
                cb(resultType);
        }
    }
}
