/*
 * Handles how a vehicle looks, sounds and shows effects in combat. Init builds the renderer list
 * and one cloned damage material. Hit, miss and effect positions are read from marker transforms
 * chosen by chassis location. On death, every renderer is switched to the damage material, the
 * destructible collapses and a looping wreck effect starts. Engine and movement sounds depend on
 * the chassis movement type, with a separate set for definitions whose id contains "GALLANT".
 * Foot-fall events start and stop movement audio as the vehicle moves between being shown in full
 * and being shown as a blip, which lastStateWasVisible tracks.
 */
using BattleTech.Rendering;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech
{
  // Token: 0x0200482A RID: 18474
  public class VehicleRepresentation : PilotableActorRepresentation
  {
    // Token: 0x0601D3C0 RID: 120768 RVA: 0x003ED310 File Offset: 0x003EB510
    public void Init(Vehicle vehicle, Transform parentTransform, bool isParented)
    {
      // The base setup runs first because the lines below use inherited members such as
      // audioObject and VisibleObject.
      base.Init(vehicle, parentTransform, isParented);
      this.InitHighlighting();
      this.RefreshSurfaceType(true);

      // The speed RTPC starts at zero, so engine audio starts from a vehicle at rest.
      WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_vehicle_speed, 0f, this.audioObject);
      // The true argument also collects inactive children. Only MeshRenderer components are
      // gathered, and these are the renderers that death later repaints.
      this.renderers = new List<Renderer>(VisibleObject.GetComponentsInChildren<MeshRenderer>(true));
      // This must come after the renderer list is built, because it clones the first renderer's
      // shared material.
      InitDestructMaterial();
    }

    /// <summary>
    /// The `as` cast yields null when the shared combatant is not a Vehicle. GetVFXTransform and
    /// the engine and movement audio methods read VehicleDef through this property, so they depend
    /// on the parent being a Vehicle.
    /// </summary>
    public Vehicle parentVehicle
    {
      get
      {
        return this._parentCombatant as Vehicle;
      }
    }

    /// <summary>
    /// Runs when Unity destroys the component and clears the references to the damage material and
    /// the destructible.
    /// </summary>
    private void OnDestroy()
    {
      if(destructMaterial != null)
      {
        destructMaterial = null;
      }
      vehicleDestructible = null;
    }

    // Token: 0x0601D3C7 RID: 120775 RVA: 0x003ED679 File Offset: 0x003EB879
    public override void StartPersistentAudio()
    {
      // The inherited persistent audio starts first, then the engine-start event for this chassis
      // type.
      base.StartPersistentAudio();
      PlayEngineStartAudio();
    }

    // Token: 0x0601D3CB RID: 120779 RVA: 0x003ED6A0 File Offset: 0x003EB8A0
    public override void StopPersistentAudio()
    {
      // Stopping mirrors starting: the inherited audio stops first, then the engine-stop event for
      // this chassis type.
      base.StopPersistentAudio();
      PlayEngineStopAudio();
    }

    // Token: 0x0601D3C8 RID: 120776 RVA: 0x003ED680 File Offset: 0x003EB880
    protected override void Update()
    {
      base.Update();
    }

    // Token: 0x0601D3C9 RID: 120777 RVA: 0x003ED688 File Offset: 0x003EB888
    protected override void LateUpdate()
    {
      base.LateUpdate();
    }

    // Token: 0x0601D3C4 RID: 120772 RVA: 0x003ED534 File Offset: 0x003EB734
    public override Vector3 GetHitPosition(int location)
    {
      // The int location is read as a vehicle chassis location. Turret, Front, Rear, None and
      // Invalid all aim at TurretLOS, and only Left and Right use the side markers. Any other
      // value logs an error and returns the combatant's current position.
      VehicleChassisLocations vehicleChassisLocations = (VehicleChassisLocations)location;
      switch (vehicleChassisLocations)
      {
        case VehicleChassisLocations.Turret:
        case VehicleChassisLocations.Front:
        case VehicleChassisLocations.Rear:
          {
            return this.TurretLOS.position;
          }
        case VehicleChassisLocations.Left:
          {
            return this.LeftSideLOS.position;
          }
        case VehicleChassisLocations.Right:
          {
            return this.RightSideLOS.position;
          }
        case VehicleChassisLocations.None:
        case VehicleChassisLocations.Invalid:
          {
            return this.TurretLOS.position;
          }
        default:
          {
            Debug.LogError("GetHitPosition had an invalid VehicleChassisLocation: " + vehicleChassisLocations);
            return this.parentCombatant.CurrentPosition;
          }
      }
    }

    // Token: 0x0601D3BE RID: 120766 RVA: 0x003ED2DC File Offset: 0x003EB4DC
    public override Vector3 GetMissPosition(Vector3 attackOrigin, Weapon weapon, NetworkRandom random)
    {
      // TurretLOS is the starting point. The LRM branch offsets it sideways, while the other
      // branch replaces it with a side marker.
      Vector3 vector = this.TurretLOS.position;
      float verticalAngle;
      switch (weapon.Type)
      {
        case WeaponType.LRM:
          {
            // Normalizing the circle sample leaves only a direction, so the distance comes only
            // from the 5 to 15 draw, and the height stays that of the turret marker. For example,
            // direction (0.6, 0.8) with length 10 moves the point +6 on x and +8 on z.
            Vector2 missOffset = random.Circle(1f).normalized * random.Float(5f, 15f);
            vector.x += missOffset.x;
            vector.z += missOffset.y;
            return vector;
          }
        default:
          {
            // For other weapons, the vector from the attacker to a side marker is rotated by a
            // random yaw and pitch about the attacker. The miss point therefore stays at the same
            // distance from attackOrigin as that marker.
            float minHorizontalAngle = weapon.WeaponCategoryValue.MinHorizontalAngle;
            float maxHorizontalAngle = weapon.WeaponCategoryValue.MaxHorizontalAngle;
            float minVerticalAngle = weapon.WeaponCategoryValue.MinVerticalAngle;
            float maxVerticalAngle = weapon.WeaponCategoryValue.MaxVerticalAngle;

            // The pitch range runs from the negated minimum to the maximum. With min 5 and max 10,
            // pitch falls between -5 and 10 degrees.
            verticalAngle = random.Float(-minVerticalAngle, maxVerticalAngle);
            float horizontalAngle;
            Vector3 v;

            // The side is picked with UnityEngine.Random, whose int Range leaves out the upper
            // bound, so each side has even odds. The angles themselves come from the passed
            // random.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
              vector = this.RightSideLOS.position;
              // Yaw on the right is min..max and on the left is mirrored to -max..-min. With min
              // 10 and max 20, the right gives 10..20 degrees and the left gives -20..-10.
              horizontalAngle = random.Float(minHorizontalAngle, maxHorizontalAngle);
            }
            else
            {
              vector = this.LeftSideLOS.position;
              horizontalAngle = random.Float(-maxHorizontalAngle, -minHorizontalAngle);
            }

            v = vector - attackOrigin;
            // Euler(pitch, yaw, 0) turns only the offset from the attacker, and adding
            // attackOrigin back places the point in world space. The debug ray marks it for three
            // seconds.
            v = Quaternion.Euler(verticalAngle, horizontalAngle, 0f) * v;
            vector = v + attackOrigin;
            Debug.DrawRay(vector, Vector3.up * 2f, Color.green, 3f);

            return vector;
          }
      }
    }

    // Token: 0x0601D3C2 RID: 120770 RVA: 0x003ED376 File Offset: 0x003EB576
    public override void PlayFireAnim(AttackSourceLimb sourceLimb, int recoilStrength)
    {
      base.PlayFireAnim(sourceLimb, recoilStrength);
    }

    // Token: 0x0601D3C5 RID: 120773 RVA: 0x003ED5AC File Offset: 0x003EB7AC
    public override void PlayImpactAnim(WeaponHitInfo hitInfo, int hitIndex, Weapon weapon, MeleeAttackType meleeType, float cumulativeDamage)
    {
      base.PlayImpactAnim(hitInfo, hitIndex, weapon, meleeType, cumulativeDamage);
    }

    // Token: 0x0601D3DF RID: 120799 RVA: 0x003EDC3C File Offset: 0x003EBE3C
    public override void HandleDeath(DeathMethod deathMethod, int location)
    {
      base.HandleDeath(deathMethod, location);
      // The floatie is published before the despawn check, so despawned actors still get their
      // message. All wreck effects, sounds and the scorch after this check are skipped for them.
      this.PlayDeathFloatie(deathMethod);
      if(this.parentActor.WasDespawned)
      {
        return;
      }
      PlayEngineStopAudio();
      this.PlayDeathVFX(deathMethod, location);
      // The scorch is a uniform cube of 25 to 30 on each side. Its direction has zero y and
      // non-negative x and z before normalizing.
      float scorchSize = UnityEngine.Random.Range(25f, 30f);
      Vector3 up = new Vector3(UnityEngine.Random.Range(0f, 1f), 0f, UnityEngine.Random.Range(0f, 1f));
      FootstepManager.Instance.AddScorch(base.transform.position, up.normalized, new Vector3(scorchSize, scorchSize, scorchSize), true);
      this.IsDead = true;
      // Looping over a copy of the keys keeps the loop independent of any change
      // StopManualPersistentVFX makes to the dictionary.
      List<string> list = new List<string>(this.persistentVFXParticles.Keys);
      for(int i = list.Count - 1; i >= 0; i--)
      {
        string name_angularVelocity = list[i];
        this.StopManualPersistentVFX(name_angularVelocity);
      }
      string name = "";
      // The int Range returns 0 to 3, so each of the four wreck loops has equal odds, and 3
      // selects loop D.
      int loopChoice = UnityEngine.Random.Range(0, 4);
      if(loopChoice == 0)
      {
        name = this.parentCombatant.Combat.Constants.VFXNames.deadMechLoop_A;
      }
      else if(loopChoice == 1)
      {
        name = this.parentCombatant.Combat.Constants.VFXNames.deadMechLoop_B;
      }
      else if(loopChoice == 2)
      {
        name = this.parentCombatant.Combat.Constants.VFXNames.deadMechLoop_C;
      }
      else
      {
        name = this.parentCombatant.Combat.Constants.VFXNames.deadMechLoop_D;
      }
      // The wreck loop is attached, not one-shot, and has duration -1, unlike the one-shot death
      // blast.
      this.PlayVFX(8, name, true, Vector3.zero, false, -1f);
    }

    // Token: 0x0601D3E6 RID: 120806 RVA: 0x003EDDB8 File Offset: 0x003EBFB8
    public override MechDestructibleObject GetDestructibleObject(int location)
    {
      // Every location returns the same destructible regardless of the argument, and the result
      // may be null, which PlayDeathVFX checks for.
      return this.vehicleDestructible;
    }

    // Token: 0x0601D3DD RID: 120797 RVA: 0x003EDBAC File Offset: 0x003EBDAC
    public override Transform GetVFXTransform(int location)
    {
      // The turret maps to TurretLOS only when the chassis has a turret, and otherwise to
      // BodyAttach. Left and Right map to the side markers. Every other location, including Front
      // and Rear, maps to BodyAttach.
      Transform transform = this.BodyAttach;
      switch((VehicleChassisLocations)location)
      {
        case VehicleChassisLocations.Turret:
          if(this.parentVehicle.VehicleDef.Chassis.HasTurret)
          {
            transform = this.TurretLOS;
          }
          else
          {
            transform = this.BodyAttach;
          }
          break;
        default:
          if(location != (int)VehicleChassisLocations.Left)
          {
            if(location != (int)VehicleChassisLocations.Right)
            {
              transform = this.BodyAttach;
            }
            else
            {
              transform = this.RightSideLOS;
            }
          }
          else
          {
            transform = this.LeftSideLOS;
          }
          break;
      }
      return transform;
    }

    // Token: 0x0601D3E1 RID: 120801 RVA: 0x003EDC98 File Offset: 0x003EBE98
    public override void PlayVFX(int location, string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration)
    {
      // The base call always runs. The local spawn at the mapped transform is skipped while the
      // vehicle is shown only as a blip.
      base.PlayVFX(location, vfxName, attached, lookAtPos, oneShot, duration);

      if(BlipDisplayed)
        return;

      Transform vfxtransform = this.GetVFXTransform(location);
      this.PlayVFXAt(vfxtransform, Vector3.zero, vfxName, attached, lookAtPos, oneShot, duration);
    }

    // Token: 0x0601D3E5 RID: 120805 RVA: 0x003EDD58 File Offset: 0x003EBF58
    public override void PlayPersistentDamageVFX(int location)
    {
      // A random entry is drawn and removed, so each name in the list is used at most once. After
      // the list runs out, PlayVFX is still called, with the initial empty name.
      string text = "";
      if(this.persistentDmgList.Count > 0)
      {
        int index = UnityEngine.Random.Range(0, this.persistentDmgList.Count);
        text = this.persistentDmgList[index];
        this.persistentDmgList.RemoveAt(index);
      }
      this.PlayVFX(location, text, true, Vector3.zero, false, -1f);
    }

    // Token: 0x0601D3F8 RID: 120824 RVA: 0x003EE0B0 File Offset: 0x003EC2B0
    public override void PlayComponentDestroyedVFX(int location, Vector3 attackDirection)
    {
      string vfxName = "";
      AudioEventList_vehicle audioEvent = AudioEventList_vehicle.vehicle_explosion_a;
      // The int Range gives four equally likely variants. A and C pair with explosion sound a, and
      // B and D pair with explosion sound b.
      int variant = UnityEngine.Random.Range(0, 4);
      if(variant == 0)
      {
        vfxName = this.parentCombatant.Combat.Constants.VFXNames.componentDestruction_A;
        audioEvent = AudioEventList_vehicle.vehicle_explosion_a;
      }
      else if(variant == 1)
      {
        vfxName = this.parentCombatant.Combat.Constants.VFXNames.componentDestruction_B;
        audioEvent = AudioEventList_vehicle.vehicle_explosion_b;
      }
      else if(variant == 2)
      {
        vfxName = this.parentCombatant.Combat.Constants.VFXNames.componentDestruction_C;
        audioEvent = AudioEventList_vehicle.vehicle_explosion_a;
      }
      else
      {
        vfxName = this.parentCombatant.Combat.Constants.VFXNames.componentDestruction_D;
        audioEvent = AudioEventList_vehicle.vehicle_explosion_b;
      }
      this.PlayVFX(location, vfxName, false, Vector3.zero, true, -1f);
      WwiseManager.PostEvent<AudioEventList_vehicle>(audioEvent, this.audioObject, null, null);
    }

    // Token: 0x0601D3F5 RID: 120821 RVA: 0x003EDFB0 File Offset: 0x003EC1B0
    public override void PlayDeathVFX(DeathMethod deathMethod, int location)
    {
      // The initial assignment is always overwritten by one of the two equally likely branches.
      string vfxName = this.parentCombatant.Combat.Constants.VFXNames.vehicleDeath_A;
      AudioEventList_vehicle audioEvent = AudioEventList_vehicle.vehicle_explosion_a;
      if(UnityEngine.Random.Range(0, 2) == 0)
      {
        vfxName = this.parentCombatant.Combat.Constants.VFXNames.vehicleDeath_A;
        audioEvent = AudioEventList_vehicle.vehicle_explosion_a;
      }
      else
      {
        vfxName = this.parentCombatant.Combat.Constants.VFXNames.vehicleDeath_B;
        audioEvent = AudioEventList_vehicle.vehicle_explosion_b;
      }
      // With no renderers, the method returns right away, skipping the collapse, the effect and
      // the sound as well.
      if(this.renderers.Count == 0)
      {
        Debug.LogError("No renderers");
        return;
      }
      else
      {
        // When the first renderer or its material is null, the renderers keep their current
        // materials, but the collapse, effect and sound below still run.
        if(this.renderers[0] == null || this.renderers[0].sharedMaterial == null)
        {
          Debug.LogError("Error in VehicleRepresentation - null renderer or sharedMaterial found!");
        }else{
          // The call returns early when Init already made the clone, so every renderer gets the
          // same material instance.
          InitDestructMaterial();
          foreach(Renderer renderer in this.renderers)
          {
              renderer.sharedMaterial = this.destructMaterial;
          }
        }
      }
      MechDestructibleObject destructibleObject = this.GetDestructibleObject(location);
      if(destructibleObject != null)
      {
        // The collapse pushes in a random direction from onUnitSphere, scaled by the shared
        // component-destruction force constant.
        destructibleObject.Collapse(UnityEngine.Random.onUnitSphere, this.parentActor.Combat.Constants.ResolutionConstants.ComponentDestructionForceMultiplier);
      }
      this.PlayVFX(location, vfxName, false, Vector3.zero, true, -1f);
      // When loading from a save, the explosion effect still plays but its sound is skipped.
      if(!this.parentActor.Combat.IsLoadingFromSave)
      {
        WwiseManager.PostEvent<AudioEventList_vehicle>(audioEvent, this.audioObject, null, null);
      }
    }

    /// <summary>
    /// Clones the first renderer's shared material only once; later calls return at the null check.
    /// Only the clone is changed, so the source material stays as it is.
    /// </summary>
    private void InitDestructMaterial()
    {
      if(destructMaterial != null)
      {
        return;
      }
      this.destructMaterial = UnityEngine.Object.Instantiate<Material>(renderers[0].sharedMaterial);
      // The damage textures are set through uniform ids, the albedo tiling is set by property name
      // to 6 by 6, and two damage keywords are enabled on the clone.
      this.destructMaterial.SetTexture(MechMeshMerge.Uniforms._DamageAlbedoMap, MechMeshMerge.damageAlbedo);
      this.destructMaterial.SetTextureScale("_DamageAlbedoMap", new Vector2(6f, 6f));
      this.destructMaterial.SetTexture(MechMeshMerge.Uniforms._DamageNormalMap, MechMeshMerge.damageNormal);
      this.destructMaterial.EnableKeyword("_DAMAGED");
      this.destructMaterial.EnableKeyword("_DAMAGEDFULL");
    }


    // Token: 0x0601D3F7 RID: 120823 RVA: 0x003EDFA4 File Offset: 0x003EC1A4
    public void PlayDeathFloatie(DeathMethod deathMethod)
    {
      // "DESTROYED" is the text for any death method not listed below. The two no-message methods
      // return without publishing anything.
      string t = Localize.Strings.T("DESTROYED");
      switch(deathMethod)
      {
        case DeathMethod.AmmoExplosion:
          t = Localize.Strings.T("AMMO EXPLOSION");
          break;
        case DeathMethod.CenterTorsoDestruction:
          t = Localize.Strings.T("CENTER TORSO DESTROYED");
          break;
        case DeathMethod.VehicleLocationDestroyed:
          t = Localize.Strings.T("VEHICLE DESTROYED");
          break;
        case DeathMethod.CockpitDestroyed:
          t = Localize.Strings.T("COCKPIT DESTROYED");
          break;
        case DeathMethod.HeadDestruction:
          t = Localize.Strings.T("TURRET DESTROYED");
          break;
        case DeathMethod.PilotKilled:
          t = Localize.Strings.T("CREW KILLED");
          break;
        case DeathMethod.EngineDestroyed:
          t = Localize.Strings.T("ENGINE DESTROYED");
          break;
        case DeathMethod.GyroDestroyed:
          t = Localize.Strings.T("GYRO DESTROYED");
          break;
        case DeathMethod.VitalComponentDestroyed:
          t = Localize.Strings.T("VITAL COMPONENT DESTROYED");
          break;
        case DeathMethod.LegDestruction:
          t = Localize.Strings.T("LOCOMOTION DESTROYED");
          break;
        case DeathMethod.PilotEjection:
          t = Localize.Strings.T("PILOT EJECTED");
          break;
        case DeathMethod.PilotEjectionNoMessage:
          return;
        case DeathMethod.PilotEjectionActorDisabled:
          t = Localize.Strings.T("VEHICLE DISABLED");
          break;
        case DeathMethod.DespawnedNoMessage:
          return;
        case DeathMethod.DespawnedEscaped:
          t = Localize.Strings.T("EXTRACTED");
          break;
      }
      // The combatant's own GUID is used as both source and target, and the message uses the
      // critical-hit nature.
      FloatieMessage message = new FloatieMessage(this.parentCombatant.GUID, this.parentCombatant.GUID, t, FloatieMessage.MessageNature.CriticalHit);
      this.parentCombatant.Combat.MessageCenter.PublishMessage(message);
    }

    // Token: 0x0601D3F4 RID: 120820 RVA: 0x003EDF7C File Offset: 0x003EC17C
    public override void OnFootFall(int leftFoot)
    {
      // lastStateWasVisible makes the movement audio change only on transitions. Becoming a blip
      // plays the stop event once, and becoming visible again plays the start event once. Because
      // the field starts true, the first visible foot-fall plays no start event.
      base.OnFootFall(leftFoot);
      if(BlipDisplayed)
      {
        if(lastStateWasVisible)
        {
          lastStateWasVisible = false;
          PlayMovementStopAudio();
        }
        return;
      }
      if(this.VisibleObject.activeSelf)
      {
        if(!lastStateWasVisible)
        {
          lastStateWasVisible = true;
          PlayMovementStartAudio();
        }
        // The look-at point is one unit ahead of the vehicle. The effect name joins the footfall
        // base, the terrain particle name and the modifier, and plays once at rearVFXTransform.
        Vector3 location = this.thisTransform.position + this.thisTransform.forward;
        string vfxName = string.Format("{0}{1}{2}", this.parentActor.Combat.Constants.VFXNames.footfallBase, this.terrainImpactParticleName, this.vfxNameModifier);
        this.PlayVFXAt(this.rearVFXTransform, Vector3.zero, vfxName, false, location, true, -1f);
        // Only a wood surface adds an extra effect: a one-shot tree rustle played at location 1.
        AudioSwitch_surface_type audioSwitch_surface_type = this.currentSurfaceType;
        if(audioSwitch_surface_type == AudioSwitch_surface_type.wood)
        {
          this.PlayVFX(1, "vfxPrfPrtl_envTreeRustle_vHigh", false, Vector3.zero, true, -1f);
        }
      }
    }

    // Token: 0x0601D3E9 RID: 120809 RVA: 0x003EDE78 File Offset: 0x003EC078
    public override void OnAudioEvent(string audioEvent)
    {
      base.OnAudioEvent(audioEvent);
      // Events are dropped while the vehicle is a blip or its visible object is inactive, before
      // the name is checked.
      if(BlipDisplayed || !this.VisibleObject.activeSelf)
      {
        return;
      }
      if(string.IsNullOrEmpty(audioEvent))
      {
        Debug.LogError("AnimationEvent OnAudioEvent got an invalid audioEvent name: ");
        return;
      }
      // The name must split on '_' into at least two parts. Only the first part is used as the
      // category, and the full name is still appended.
      string[] array = audioEvent.Split(new char[]
      {
                '_'
      });
      if(array.Length < 2)
      {
        Debug.LogError("AnimationEvent OnAudioEvent got an invalid audioEvent name: " + audioEvent);
        return;
      }
      // For example, "vehicle_explosion_a" becomes "AudioEventList_vehicle_vehicle_explosion_a".
      WwiseManager.PostEvent(string.Format("AudioEventList_{0}_{1}", array[0], audioEvent), this.audioObject, null, null);
    }

    // Token: 0x0601D3F2 RID: 120818 RVA: 0x003EDD94 File Offset: 0x003EBF94
    private void PlayEngineStartAudio()
    {
      // Wheeled vehicles use the gallant sound only when the id contains "GALLANT", using a
      // case-sensitive match. Hovered breaks out of the switch to post the striker sound after it.
      // Aerospace and unlisted types post nothing.
      switch(this.parentVehicle.VehicleDef.Chassis.movementType)
      {
        case VehicleMovementType.Wheeled:
          if(this.parentVehicle.VehicleDef.Description.Id.Contains("GALLANT"))
          {
            WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_gallant_engine_start, this.audioObject, null, null);
            return;
          }
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_engine_start, this.audioObject, null, null);
          return;
        case VehicleMovementType.Tracked:
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_tank_engine_start, this.audioObject, null, null);
          return;
        case VehicleMovementType.Hovered:
          break;
        case VehicleMovementType.Aerospace:
          return;
        default:
          return;
      }
      WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_engine_start, this.audioObject, null, null);
    }

    // Token: 0x0601D3F3 RID: 120819 RVA: 0x003EDE1C File Offset: 0x003EC01C
    private void PlayEngineStopAudio()
    {
      // Uses the same branching as engine start, posting the matching stop events instead.
      switch(this.parentVehicle.VehicleDef.Chassis.movementType)
      {
        case VehicleMovementType.Wheeled:
          if(this.parentVehicle.VehicleDef.Description.Id.Contains("GALLANT"))
          {
            WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_gallant_engine_stop, this.audioObject, null, null);
            return;
          }
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_engine_stop, this.audioObject, null, null);
          return;
        case VehicleMovementType.Tracked:
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_tank_engine_stop, this.audioObject, null, null);
          return;
        case VehicleMovementType.Hovered:
          break;
        case VehicleMovementType.Aerospace:
          return;
        default:
          return;
      }
      WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_engine_stop, this.audioObject, null, null);
    }

    // Token: 0x0601D3F0 RID: 120816 RVA: 0x003EDCA4 File Offset: 0x003EBEA4
    public void PlayMovementStartAudio()
    {
      // Hovered posts the striker event inside the switch here. There is no Aerospace case, so the
      // default leaves such vehicles silent.
      switch(this.parentVehicle.VehicleDef.Chassis.movementType)
      {
        case VehicleMovementType.Wheeled:
          if(this.parentVehicle.VehicleDef.Description.Id.Contains("GALLANT"))
          {
            WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_gallant_start, this.audioObject, null, null);
            return;
          }
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_start, this.audioObject, null, null);
          return;
        case VehicleMovementType.Tracked:
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_tank_start, this.audioObject, null, null);
          return;
        case VehicleMovementType.Hovered:
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_start, this.audioObject, null, null);
          return;
        default:
          return;
      }
    }

    // Token: 0x0601D3F1 RID: 120817 RVA: 0x003EDD2C File Offset: 0x003EBF2C
    public void PlayMovementStopAudio()
    {
      // Mirrors movement start case by case, posting the matching stop events.
      switch(this.parentVehicle.VehicleDef.Chassis.movementType)
      {
        case VehicleMovementType.Wheeled:
          if(this.parentVehicle.VehicleDef.Description.Id.Contains("GALLANT"))
          {
            WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_gallant_stop, this.audioObject, null, null);
            return;
          }
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_stop, this.audioObject, null, null);
          return;
        case VehicleMovementType.Tracked:
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_tank_stop, this.audioObject, null, null);
          return;
        case VehicleMovementType.Hovered:
          WwiseManager.PostEvent<AudioEventList_vehicle>(AudioEventList_vehicle.vehicle_striker_stop, this.audioObject, null, null);
          return;
        default:
          return;
      }
    }

    // Token: 0x0400BDC3 RID: 48579
    public bool lastStateWasVisible = true;

    // Token: 0x0400BDD4 RID: 48596
    public Transform TurretAttach;

    // Token: 0x0400BDD5 RID: 48597
    public Transform BodyAttach;

    // Token: 0x0400BDD6 RID: 48598
    public Transform TurretLOS;

    // Token: 0x0400BDDA RID: 48602
    public Transform LeftSideLOS;

    // Token: 0x0400BDDB RID: 48603
    public Transform RightSideLOS;

    // Token: 0x0400BDE2 RID: 48610
    public Transform leftVFXTransform;

    // Token: 0x0400BDE3 RID: 48611
    private string leftMovementParticleName;

    // Token: 0x0400BDE4 RID: 48612
    public Transform rightVFXTransform;

    // Token: 0x0400BDE5 RID: 48613
    private string rightMovementParticleName;

    // Token: 0x0400BDE6 RID: 48614
    public Transform rearVFXTransform;

    // Token: 0x0400BDF1 RID: 48625
    public MechDestructibleObject vehicleDestructible;

    // Token: 0x0400BDF5 RID: 48629
    private Material destructMaterial;

  }
}
