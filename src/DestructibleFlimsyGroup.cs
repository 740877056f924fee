using UnityEngine;
using System.Collections.Generic;

public class DestructibleFlimsyGroup : MonoBehaviour
{
	public DestructibleObject[] destructibles;
	public DestructibleObject[] flimsyStructures;
	public DestructibleObject[] flimsyShells;

	public EnvironmentAnimation[] animatedChildren;
	public bool hasAnimatedChildren = false;
	public bool animatedChildrenStopped = false;

	public ParticleSystem[] ambientVFXChildren;
	public bool hasAmbientVFX = false;

	// flags used in serializing destruction constant container array
	public bool registered = false;
	public bool sceneInstancesBaked = false;
	// we also have the concept of asset setup, since the destructible objects serialize into scenes, but we want all the data setup in the asset itself -- asset setup used at edit-time only, 
	// runtime use of this group relies on scene instance being 'baked' first, since registry array will not carry over to play mode
	// if registry elements need to transfer to play mode, arrays have to be static, since the component will re-serialize at scene load
	public bool assetSetupRun = false;

	DestructionConstants _destructionConstantsComponent;
	DestructionConstants.DestructionConstantValues destructionConstants;
	DestructionConstants destructionConstantsComponent
	{
		get
		{
			// Looked up lazily on the active terrain; stays null without a terrain or component,
			// and the lookup is retried on the next access.
			if (_destructionConstantsComponent == null)
				if (Terrain.activeTerrain != null)
					_destructionConstantsComponent = Terrain.activeTerrain.GetComponent<DestructionConstants>();

			return _destructionConstantsComponent;
		}
	}

	public string ArrayIdentifiableGuid { get; set; }

	void OnEnable()
	{
		// Runs once per asset; a baked scene instance keeps its serialized arrays and skips
		// regathering.
		if (!assetSetupRun)
		{
			// in the editor, _at edit time_, we always want to use instance properties, so we only run these once:
			if (!sceneInstancesBaked)
			{
				// Prevents adding this group to the constants list twice.
				if (!registered)
					RegisterDestructibleFlimsyGroup();

				GatherDestructibles();

				GatherDynamicChildren();
			}

			assetSetupRun = true;
		}
	}

	void RegisterDestructibleFlimsyGroup()
	{
		if (destructionConstantsComponent != null)
		{
			destructionConstantsComponent.destructibleFlimsyGroups.Add(this);
			// Only set once the constants component is found, so without a terrain the group stays
			// unregistered.
			registered = true;
		}
	}

	public void BakeDestructionAssets()
	{
		RegisterDestructibleFlimsyGroup();
		GatherDestructibles();
		GatherDynamicChildren();
		// Marks the instance baked so OnEnable no longer gathers at edit time.
		sceneInstancesBaked = true;
	}

	public void GatherDestructibles()
	{
		// Includes this object's own component; destructibles that are neither flimsy type stay
		// only in this array.
		destructibles = gameObject.GetComponentsInChildren<DestructibleObject>();
		List<DestructibleObject> _flimsyStructures = new List<DestructibleObject>();
		List<DestructibleObject> _flimsyShells = new List<DestructibleObject>();

		for (int i = 0; i < destructibles.Length; i++)
		{
			if (destructibles[i].destructType == DestructibleObject.DestructType.flimsyStruct)
				_flimsyStructures.Add(destructibles[i]);
			else if (destructibles[i].destructType == DestructibleObject.DestructType.flimsyShell)
				_flimsyShells.Add(destructibles[i]);

			// sets the Id of this group in every destructible, which lets the destructible stats communicate directly with this group at runtime
			destructibles[i].destructibleFlimsyGroup = this;
		}

		flimsyStructures = _flimsyStructures.ToArray();
		flimsyShells = _flimsyShells.ToArray();
	}

	public void GatherDynamicChildren()
	{
		// shader and particle instances being stored in scene so we can stop them cleanly from running in in the background after they're destroyed
		animatedChildren = gameObject.GetComponentsInChildren<EnvironmentAnimation>();
		// Flags are only ever set true here, never cleared, when a gather finds no children.
		if (animatedChildren.Length != 0)
			hasAnimatedChildren = true;

		ambientVFXChildren = gameObject.GetComponentsInChildren<ParticleSystem>();
		if (ambientVFXChildren.Length != 0)
			hasAmbientVFX = true;
	}

	public void StopDynamicChildren()
	{
		//Particle emissions should halt
		if (hasAmbientVFX)
		{
			for (int j = 0; j < ambientVFXChildren.Length; j++)
			{
				// Entries are checked because the referenced children may already have been
				// destroyed.
				if (ambientVFXChildren[j] != null)
				{
					ambientVFXChildren[j].Stop();
				}
			}
		}

		if (hasAnimatedChildren)
		{
			for (int j = 0; j < animatedChildren.Length; j++)
			{
				if (animatedChildren[j] != null)
				{
					animatedChildren[j].Disable();
				}
			}

			// Set only when the group has animated children.
			animatedChildrenStopped = true;
		}
	}
}
