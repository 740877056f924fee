/*
 * Turns a set of weapons into a list of their uid strings and back again, so a weapon choice can
 * be carried as plain text. Either constructor fills weaponIDs from weapons or strings, and
 * ToWeaponList rebuilds Weapon objects by matching those IDs against one actor's melee, DFA and
 * regular weapons. A null input list leaves weaponIDs null. ToWeaponList then returns null, and
 * ToString prints "No weapon IDs".
 */
using System.Collections.Generic;
using System.Text;
using BattleTech;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using BattleTech.Save;

namespace BattleTech {
    [SerializableContract("InvocationWeaponList")]
    public class InvocationWeaponList {
        [SerializableMember(SerializationTarget.Networking)]
        public List<string> weaponIDs { get; set; }

        public InvocationWeaponList(List<Weapon> weapons) {
            // A null list is kept as a null weaponIDs rather than an empty list, and both callers
            // of weaponIDs check for that case.
            if (weapons == null) { 
                return;
            }

            // The capacity matches the input, and IDs keep the input order, one uid per weapon.
            this.weaponIDs = new List<string>(weapons.Count);
            for (int i = 0; i < weapons.Count; i++) {
                Weapon weapon = weapons[i];
                this.weaponIDs.Add(weapon.uid);
            }
        }

        public InvocationWeaponList(List<string> weapons) {
            if (weapons == null) {
                return;
            }
            this.weaponIDs = new List<string>(weapons.Count);
            // AddRange copies the elements into a new list, so later changes to the caller's list
            // do not reach weaponIDs.
            this.weaponIDs.AddRange(weapons);
        }

        // Serialization Constructor
        public InvocationWeaponList() { }

        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger( "CombatLog.Invocations" );

        /// <summary>
        /// The result follows the actor's order, not the ID order: melee weapon first, then DFA
        /// weapon, then matches from actor.Weapons in their own order. It returns null for a null
        /// actor or null IDs.
        /// </summary>
        public List<Weapon> ToWeaponList(AbstractActor actor) {
            if (actor == null) {
                InvocationWeaponList.logger.LogError("ToWeaponList requires a non-null AbstractActor!");
                return null;
            }

            if (this.weaponIDs == null) {
                return null;
            }

            List<Weapon> actorWeapons = actor.Weapons;
            List<Weapon> weapons = new List<Weapon>(weaponIDs.Count);
            Mech targetMech = actor as Mech;

            // Melee and DFA weapons are properties of Mech, so they are matched only when the
            // actor is a Mech and the weapon exists.
            if (targetMech != null && targetMech.MeleeWeapon != null && this.weaponIDs.Contains(targetMech.MeleeWeapon.uid)) {
                weapons.Add(targetMech.MeleeWeapon);
            }

            if (targetMech != null && targetMech.DFAWeapon != null && this.weaponIDs.Contains(targetMech.DFAWeapon.uid)) {
                weapons.Add(targetMech.DFAWeapon);
            }

            for (int i = 0; i < actorWeapons.Count; i++) {
                Weapon weapon = actorWeapons[i];
                if (this.weaponIDs.Contains(weapon.uid)) {
                    weapons.Add(weapon);
                }
            }

            // A mismatch is logged in detail but does not stop the return. For example, three IDs
            // where one matches no weapon give two weapons, and that partial list is still
            // returned.
            if (this.weaponIDs.Count != weapons.Count) {
                logger.LogError("ToWeaponList failed to rebuild weapons list");
                logger.LogError($"weaponIDs.Count: {this.weaponIDs.Count} weapons.Count: {weapons.Count}");
                logger.LogError("weaponIDs");
                for (int i = 0; i < this.weaponIDs.Count; i++) {
                    logger.LogError($"{i} - {this.weaponIDs[i]}");
                }

                logger.LogError("weapons");
                for (int i = 0; i < weapons.Count; i++) {
                    logger.LogError($"{i} - {weapons[i].Name} {weapons[i].uid}");
                }
            }

            return weapons;
        }

        public override string ToString() {
            StringBuilder stringBuilder = new StringBuilder();
            // An empty list and a null list both print the same "No weapon IDs" line.
            if (this.weaponIDs != null && this.weaponIDs.Count != 0) {
                for (int i = 0; i < this.weaponIDs.Count; i++) {
                    stringBuilder.AppendLine(this.weaponIDs[i]);
                }
            }
            else {
                stringBuilder.AppendLine("No weapon IDs");
            }

            return stringBuilder.ToString();
        }
    }
}
