/*
 * Comparers that order inventory rows for the mech lab lists by name, natural name order, tonnage,
 * slot size, damage, range, heat, cost and item type. InventoryDataComparer handles mixed lists:
 * it picks a family comparer from the two rows' draggable item types, and each family comparer
 * ranks by its own sort value before falling back to NaturalStringComparer. The damage, range,
 * heat and type comparers put rows without a weaponDef after weapons. Damage, range, heat, slot
 * and cost orders put the highest first, while tonnage runs lowest first. None of the comparers
 * keeps instance state, so the nested ones are simply created anew for each comparison.
 */
using System;
using System.Collections.Generic;
using Localize;
using UnityEngine;

namespace BattleTech.UI
{
    public class NameComparer : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Null names count as empty strings, so an unnamed row sorts ahead of named ones; names
        /// use the culture-aware string.CompareTo.
        /// </summary>
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            int retval = 0;
            string nameA = a.GetName();
            string nameB = b.GetName();

            if (nameA == null) { nameA = ""; }
            if (nameB == null) { nameB = ""; }
            retval = nameA.CompareTo(nameB);
            
            // fallback to ID to attempt to maintain order
            if (retval == 0)
            {
                string idA = a.GetId();
                string idB = b.GetId();
                retval = idA.CompareTo(idB);
            }
            return retval;
        }
    }

    /// <summary>
    /// Compares names so that digit runs count as numbers, putting "ac/2" before "ac/10", where
    /// plain string order would put "ac/10" first.
    /// </summary>
    public class NaturalStringComparer : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Zero-width pattern that matches each boundary between a digit and a non-digit, so Split
        /// cuts a name into alternating text and number runs without losing characters; "srm4 ammo"
        /// gives "srm", "4" and " ammo".
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex _re = new System.Text.RegularExpressions.Regex(@"(?<=\D)(?=\d)|(?<=\d)(?=\D)", System.Text.RegularExpressions.RegexOptions.Compiled);

        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            string s1 = a.GetName();
            string s2 = b.GetName();
            if ( s1 == null )
            {
                s1 = "";
            }
            if ( s2 == null )
            {
                s2 = "";
            }
            // Lowercasing makes the whole comparison ignore case.
            s1 = s1.ToLower();
            s2 = s2.ToLower();
            // If the shorter name is a prefix of the longer one, the longer sorts after, so "srm"
            // comes before "srm6"; identical names return 0 here, before any number parsing.
            if (string.Compare(s1, 0, s2, 0, Math.Min(s1.Length, s2.Length)) == 0)
            {
                if (s1.Length == s2.Length)
                {
                    return 0;
                }
                else if (s1.Length >= s2.Length)
                {
                    return 1;
                }
                return -1;
            }
                
            string[] partsOfS1 = _re.Split(s1);
            string[] partsOfS2 = _re.Split(s2);

            int idx = 0;
            // Runs are compared pairwise up to the shorter list and the first difference decides;
            // "ac/2" against "ac/10" splits into "ac/", "2" and "ac/", "10", and 2 < 10 decides.
            while (idx < partsOfS1.Length && idx < partsOfS2.Length)
            {
                int result = NaturalStringComparer.PartCompare(partsOfS1[idx], partsOfS2[idx]);
                if ( result != 0 )
                {
                    return result;
                }
                
                idx++;
            }
            // When every shared run ties, the whole lowercased names decide; "a01" and "a1" both
            // parse their number run as 1, so plain string order puts "a01" first.
            return s1.CompareTo(s2);
        }

        /// <summary>
        /// Compares two runs as integers only when both parse, otherwise as strings; text against a
        /// number, or a digit run too long for Int32, uses string order.
        /// </summary>
        private static int PartCompare(string x, string y)
        {
            int a;
            int b;
            if (Int32.TryParse(x, out a) && Int32.TryParse(y, out b))
            {
                    return a.CompareTo(b);
            }
            return x.CompareTo(y);
        }
    }

    public class TonnageComparer : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Compares chassis tonnage when both rows hold a mech, otherwise component tonnage when
        /// both hold a component, lightest first; a mech against a component, or rows with neither,
        /// count as equal.
        /// </summary>
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            int retval = 0;
            if (a.mechDef != null && b.mechDef != null)
            {
                retval = a.mechDef.Chassis.Tonnage.CompareTo(b.mechDef.Chassis.Tonnage);
            }
            else if (a.componentDef != null && b.componentDef != null)
            {
                retval = a.componentDef.Tonnage.CompareTo(b.componentDef.Tonnage);
            }

            return retval;
        }
    }

    public class SlotsCompare : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Orders by InventorySize with the largest first because b is compared to a; rows lacking
        /// a component definition tie with everything.
        /// </summary>
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            int retval = 0;
            if (a.componentDef != null && b.componentDef != null)
            {
                retval = b.componentDef.InventorySize.CompareTo(a.componentDef.InventorySize);
            }
            return retval;
        }
    }

    public class DamageComparer : IComparer<InventoryDataObject_BASE>
    {
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            var weaponA = a.weaponDef;
            var weaponB = b.weaponDef;

            // push non-damage weapons to the bottom on this
            var bs = weaponA == null || weaponB == null;
            // A weapon always sorts before a non-weapon; when neither side is a weapon, plain name
            // order decides.
            if (bs)
            {
                if (weaponA != null)
                {
                    return -1;
                }
                if (weaponB != null)
                {
                    return 1;
                }
                return a.GetName().CompareTo(b.GetName());
            }

            // actual damage calc
            var damageA = weaponA.Damage * weaponA.ShotsWhenFired;
            var damageB = weaponB.Damage * weaponB.ShotsWhenFired;

            // Totals are Damage times ShotsWhenFired, so 5 damage over 4 shots (20) ranks ahead of
            // a single 15-damage shot; comparing B to A puts the largest first.
            return damageB.CompareTo(damageA);
        }
    }

    public class RangeComparer : IComparer<InventoryDataObject_BASE>
    {
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            var weaponA = a.weaponDef;
            var weaponB = b.weaponDef;

            // push non-weapons to the bottom on this
            var bs = weaponA == null || weaponB == null;
            if (bs)
            {
                if (weaponA != null)
                {
                    return -1;
                }
                if (weaponB != null)
                {
                    return 1;
                }
                return a.GetName().CompareTo(b.GetName());
            }

            // Longest MaxRange first, with non-weapons handled as in DamageComparer.
            return weaponB.MaxRange.CompareTo(weaponA.MaxRange);
        }
    }

    public class HeatGeneratedComparer : IComparer<InventoryDataObject_BASE>
    {
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            var weaponA = a.weaponDef;
            var weaponB = b.weaponDef;

            // push non-weapons to the bottom on this
            var bs = weaponA == null || weaponB == null;
            if (bs)
            {
                if (weaponA != null)
                {
                    return -1;
                }
                if (weaponB != null)
                {
                    return 1;
                }
                return a.GetName().CompareTo(b.GetName());
            }

            // Highest HeatGenerated first, with non-weapons handled as in DamageComparer.
            return weaponB.HeatGenerated.CompareTo(weaponA.HeatGenerated);
        }
    }

    public class CostComparer : IComparer<InventoryDataObject_BASE>
    {
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            // Highest C-Bill value first, for any kind of row.
            return b.GetCBillValue().CompareTo(a.GetCBillValue());
        }
    }

    public class TypeComparer : IComparer<InventoryDataObject_BASE>
    {
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            var weaponA = a.weaponDef;
            var weaponB = b.weaponDef;

            // push non-weapons to the bottom on this
            var bs = weaponA == null || weaponB == null;
            if (bs)
            {
                if (weaponA != null)
                {
                    return -1;
                }
                if (weaponB != null)
                {
                    return 1;
                }
                // Two non-weapons are ordered by the numeric value of their draggable item type
                // rather than by name.
                return a.GetItemType().CompareTo(b.GetItemType());
            }
            
            // Weapons are ordered by ascending WeaponCategoryValue.
            return weaponA.WeaponCategoryValue.CompareTo(weaponB.WeaponCategoryValue);
        }
    }

    public class SalvageTypeThenNameComparer : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Ranks by GetSalvageSortVal, lowest first, then by natural name order; if either row
        /// lacks a salvage definition the pair counts as equal.
        /// </summary>
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            int retVal = 0;

            if (a.salvageDef != null && b.salvageDef != null)
            {
                int sortA = a.salvageDef.GetSalvageSortVal();
                int sortB = b.salvageDef.GetSalvageSortVal();

                retVal = sortA.CompareTo(sortB);

                if ( retVal == 0 )
                {
                    var def = new NaturalStringComparer();
                    return def.Compare(a,b);
                }
                return retVal;
            }

            return retVal;
        }
    }

    public class ShopTypeThenNameComparer : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Ranks by GetShopDefSortVal with the larger value first, the reverse of the salvage
        /// order, then by natural name order; rows without a shop item tie.
        /// </summary>
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            int retVal = 0;

            if (a.shopDefItem != null && b.shopDefItem != null)
            {
                int sortA = a.shopDefItem.GetShopDefSortVal();
                int sortB = b.shopDefItem.GetShopDefSortVal();
                retVal = sortB.CompareTo(sortA);

                if ( retVal == 0 )
                {
                    var def = new NaturalStringComparer();
                    return def.Compare(a,b);
                }
                return retVal;
            }

            return retVal;
            
        }
    }

    public class InventoryTypeThenNameComparer : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Acts only when both rows are inventory gear, part, weapon or item types; any other pair
        /// returns 0.
        /// </summary>
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            int retVal = 0;

            var typeA = a.GetItemType();
            var typeB = b.GetItemType();

            if ((typeA == MechLabDraggableItemType.InventoryGear ||
                typeA == MechLabDraggableItemType.InventoryPart ||
                typeA == MechLabDraggableItemType.InventoryWeapon ||
                typeA == MechLabDraggableItemType.InventoryItem)
                &&
                (typeB == MechLabDraggableItemType.InventoryGear ||
                typeB == MechLabDraggableItemType.InventoryPart||
                typeB == MechLabDraggableItemType.InventoryWeapon || 
                typeB == MechLabDraggableItemType.InventoryItem ))
            {
                // Rows are bucketed as parts 1, weapons 2, gear 3, ammunition 4 and everything
                // else 10; different buckets order by number, equal buckets by natural name.
                int sortA = ConvertDraggableTypeToSortValue(a);
                int sortB = ConvertDraggableTypeToSortValue(b);

                if ( sortA != sortB )
                {
                    retVal = sortA.CompareTo(sortB);

                    if ( retVal == 0 )
                    {
                        var def = new NaturalStringComparer();
                        return def.Compare(a,b);
                    }

                    return retVal;
                }

                var nsc = new NaturalStringComparer();
                return nsc.Compare(a, b);
            }

            return retVal; ;
        }

        /// <summary>
        /// InventoryWeapon rows are split by their component, ammunition boxes getting 4 and
        /// weapons 2, so ammo lists after gear; a weapon-type row with no or another component, an
        /// InventoryItem, and any other type all get 10.
        /// </summary>
        public int ConvertDraggableTypeToSortValue( InventoryDataObject_BASE data )
        {
            MechLabDraggableItemType type = data.GetItemType();

            switch ( type )
            {
                case MechLabDraggableItemType.InventoryGear:
                    return 3;
                case MechLabDraggableItemType.InventoryPart:
                    return 1;
                case MechLabDraggableItemType.InventoryWeapon:
                    MechComponentDef compDef = data.componentDef;
                    if ( compDef != null )
                    {
                        if ( compDef is AmmunitionBoxDef )
                        {
                            return 4;
                        }
                        else if ( compDef is WeaponDef )
                        {
                            return 2;
                        }
                    }

                    return 10;
                default:
                    return 10;
            }
        }
    }

    public class InventoryDataComparer : IComparer<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Any row with an unset type sends the pair straight to natural name order, before the
        /// family checks below.
        /// </summary>
        public int Compare(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
        {
            var aDataType = a.GetItemType();
            var bDataType = b.GetItemType();
            
            if (aDataType == MechLabDraggableItemType.NOT_SET || bDataType == MechLabDraggableItemType.NOT_SET)
            {
                var compNstr = new NaturalStringComparer();
                return compNstr.Compare(a,b);
            }


            // if both are gear or parts
            if ((aDataType == MechLabDraggableItemType.InventoryGear ||
                 aDataType == MechLabDraggableItemType.InventoryPart ||
                 aDataType == MechLabDraggableItemType.InventoryWeapon ||
                 aDataType == MechLabDraggableItemType.InventoryItem)
                && (bDataType == MechLabDraggableItemType.InventoryGear ||
                 bDataType == MechLabDraggableItemType.InventoryPart ||
                 bDataType == MechLabDraggableItemType.InventoryWeapon ||
                 bDataType == MechLabDraggableItemType.InventoryItem))
            {
                // This branch is checked first, so two InventoryItem rows always land here even
                // though InventoryItem also appears in the store group.
                var invComp = new InventoryTypeThenNameComparer();
                return invComp.Compare(a, b);
            }
            
            // if both are salvage sort by salvage type first
            if ((aDataType == MechLabDraggableItemType.SalvageGear ||
                    aDataType == MechLabDraggableItemType.SalvagePart ||
                    aDataType == MechLabDraggableItemType.SalvageWeapon)
                && (bDataType == MechLabDraggableItemType.SalvageGear ||
                    bDataType == MechLabDraggableItemType.SalvagePart ||
                    bDataType == MechLabDraggableItemType.SalvageWeapon))
            {
                var salComp = new SalvageTypeThenNameComparer();
                // Both rows are salvage types, so the salvage sort value leads.
                return salComp.Compare(a, b);
            }
        
            // if both are gear or shopDefItem sort by shopDefItem first
            if ((aDataType == MechLabDraggableItemType.StoreGear ||
                 aDataType == MechLabDraggableItemType.StorePart ||
                 aDataType == MechLabDraggableItemType.StoreWeapon ||
                 aDataType == MechLabDraggableItemType.InventoryItem)
                && (bDataType == MechLabDraggableItemType.StoreGear ||
                    bDataType == MechLabDraggableItemType.StorePart ||
                    bDataType == MechLabDraggableItemType.StoreWeapon ||
                    bDataType == MechLabDraggableItemType.InventoryItem))
            {
                // An InventoryItem paired with a StoreGear, StorePart or StoreWeapon row fails the
                // inventory and salvage checks and is ordered here by shop sort value.
                var shopComp = new ShopTypeThenNameComparer();
                return shopComp.Compare(a, b);
            }
            
            // otherwise just use name compare
            var compNatural = new NaturalStringComparer();
            // Pairs from different families, such as salvage against store, fall through to name
            // order.
            return compNatural.Compare(a,b);
        }
    }
}
