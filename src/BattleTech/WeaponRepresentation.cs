using UnityEngine;

namespace BattleTech
{
    // Token: 0x020048CF RID: 18639
    public class WeaponRepresentation : ComponentRepresentation
    {
        // Token: 0x1700489C RID: 18588
        // (get) Token: 0x0601D71F RID: 120607 RVA: 0x003E9777 File Offset: 0x003E7977
        public Weapon weapon
        {
            get
            {
                // The result is null both when there is no component and when the component is not
                // a Weapon.
                if (!base.HasMechComponent)
                {
                    return null;
                }
                return this.mechComponent as Weapon;
            }
        }

        // Token: 0x1700489F RID: 18591
        // (get) Token: 0x0601D729 RID: 120617 RVA: 0x003E9B35 File Offset: 0x003E7D35
        public WeaponEffect WeaponEffect
        {
            get
            {
                return this.weaponEffect;
            }
        }

        // Token: 0x170048A0 RID: 18592
        // (get) Token: 0x0601D72A RID: 120618 RVA: 0x003E9B3D File Offset: 0x003E7D3D
        public bool HasWeaponEffect
        {
            get
            {
                return this.weaponEffect != null;
            }
        }

        // Token: 0x170048A1 RID: 18593
        // (get) Token: 0x0601D72B RID: 120619 RVA: 0x003E9B4B File Offset: 0x003E7D4B
        // (set) Token: 0x0601D72C RID: 120620 RVA: 0x003E9B53 File Offset: 0x003E7D53
        public int mountedLocation { get; protected set; }

        // Token: 0x0601D730 RID: 120624 RVA: 0x003E9B98 File Offset: 0x003E7D98
        public void Init(Weapon weapon, Transform parentTransform, bool isParented, string parentDisplayName, int mountedLocation)
        {
            base.Init(weapon.parent, parentTransform, isParented, false, parentDisplayName);
            this.mechComponent = weapon;
            this.mountedLocation = mountedLocation;
            GameObject gameObject = null;
            // With an empty effect ID nothing is instantiated, so the error below is logged and
            // Init ends.
            if (!string.IsNullOrEmpty(weapon.weaponDef.WeaponEffectID))
            {
                gameObject = this.parentCombatant.Combat.DataManager.PooledInstantiate(weapon.weaponDef.WeaponEffectID, BattleTechResourceType.Prefab, null, null, null);
            }
            if (gameObject == null)
            {
                Debug.LogError(string.Format("Error instantiating WeaponEffect [{0}], Weapon [{1}], Parent[{2}] ", weapon.weaponDef.WeaponEffectID, weapon.Name, parentDisplayName), this);
                // Returning here leaves weaponEffect null, so PlayWeaponEffect and
                // ResetWeaponEffect do nothing. vfxTransforms is left unchecked on this path.
                return;
            }
            gameObject.transform.parent = base.transform;
            gameObject.transform.localPosition = Vector3.zero;
            // The world rotation is reset, not the local one, so the effect starts unrotated
            // whatever the mount's orientation.
            gameObject.transform.rotation = Quaternion.identity;
            this.weaponEffect = gameObject.GetComponent<WeaponEffect>();
            if (this.weaponEffect == null)
            {
                Debug.LogError(string.Format("Error finding WeaponEffect on GO [{0}], Weapon [{1}], Parent[{2}] ", weapon.weaponDef.WeaponEffectID, weapon.Name, parentDisplayName), this);
                return;
            }
            bool needsFallback = false;
            // A missing array, an empty one, or one with any null entry is replaced wholesale by
            // this object's transform, leaving a single fire point.
            if (this.vfxTransforms == null || this.vfxTransforms.Length < 1)
            {
                needsFallback = true;
            }
            else
            {
                foreach (Transform transform in this.vfxTransforms)
                {
                    if (transform == null)
                    {
                        needsFallback = true;
                        break;
                    }
                }
            }
            if (needsFallback)
            {
                Debug.LogError("WeaponRepresentation for [" + weapon.mechComponentRef.prefabName + "] on " + parentDisplayName + " had no vfxTransforms. Using WeaponRepresentation position as fallback");
                this.vfxTransforms = new Transform[]
                {
                    base.gameObject.transform
                };
            }
            // This runs last, after the effect is parented and vfxTransforms is known to hold at
            // least one transform.
            this.weaponEffect.Init(weapon);
        }

        // Token: 0x0601D731 RID: 120625 RVA: 0x003E9D64 File Offset: 0x003E7F64
        public void Init(ICombatant parent, Transform parentTransform, bool isParented, string parentDisplayName, int mountedLocation)
        {
            base.Init(parent, parentTransform, isParented, false, parentDisplayName);
            this.mountedLocation = mountedLocation;
            this.mechComponent = null;
            this.weaponEffect = null;
            this.vfxTransforms = new Transform[]
            {
                base.gameObject.transform
            };
        }

        // Token: 0x0601D722 RID: 120610 RVA: 0x003E98D9 File Offset: 0x003E7AD9
        protected override void Update()
        {
            base.Update();
        }

        // Token: 0x0601D723 RID: 120611 RVA: 0x003E98E1 File Offset: 0x003E7AE1
        protected override void LateUpdate()
        {
            base.LateUpdate();
        }

        // Token: 0x0601D724 RID: 120612 RVA: 0x003E98E9 File Offset: 0x003E7AE9
        public override void OnPlayerVisibilityChanged(VisibilityLevel newLevel)
        {
            if (this.renderers != null)
            {
                // Renderers show only at full line of sight, and every lower level hides them. If
                // the list is null, nothing changes.
                if (newLevel == VisibilityLevel.LOSFull)
                {
                    for (int i = 0; i < this.renderers.Count; i++)
                    {
                        this.renderers[i].enabled = true;
                    }
                    return;
                }
                for (int j = 0; j < this.renderers.Count; j++)
                {
                    this.renderers[j].enabled = false;
                }
            }
        }

        // Token: 0x0601D725 RID: 120613 RVA: 0x003E9928 File Offset: 0x003E7B28
        public void PlayWeaponEffect(WeaponHitInfo hitInfo)
        {
            if (this.weaponEffect != null)
            {
                this.weaponEffect.Fire(hitInfo, 0, 0);
            }
        }

        // Token: 0x0601D726 RID: 120614 RVA: 0x003E9949 File Offset: 0x003E7B49
        public void ResetWeaponEffect()
        {
            if (this.weaponEffect != null)
            {
                this.weaponEffect.Reset();
            }
        }

        // Token: 0x0601D727 RID: 120615 RVA: 0x003E9964 File Offset: 0x003E7B64
        public void DestructibleCollapse()
        {
            if (this.renderers != null)
            {
                for (int i = 0; i < this.renderers.Count; i++)
                {
                    this.renderers[i].enabled = false;
                }
            }
        }

        // Token: 0x0400BD9D RID: 48541
        private WeaponEffect weaponEffect;
    }
}
