/*
 * Blinks a group of emissive child renderers and optional Light components between on and off
 * intensities on a timer. OnEnable gives each distinct child material its own copy so the emission
 * change does not touch the shared asset. Update swaps state after onDuration or offDuration has
 * elapsed, and OnDestroy destroys the copies.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleTech
{
//Requires material emission and the original shader
public class RunningLights : MonoBehaviour {

	public float		offDuration = 1f;
	public float		onDuration = 0.1f;
	private float		startTime;
	private bool		on;

	[Header("Emitters")]
	public float		offIntensity = 1f;
	public float		onIntensity = 10f;
	public Light[] 		lights;
	[Header("Lights")]
	public float		lightOffIntensity;
	public float		lightOnIntensity = 5f;

	Renderer[] lightArray;

	/// <summary>
	/// Maps each source material to its copy, so renderers sharing a material also share one copy.
	/// </summary>
	private Dictionary<Material, Material>	materialDictionary;

	private Material CreateNewMaterial( Material oldMat ) {
	
		Material newMat;
		
		if( materialDictionary.TryGetValue( oldMat, out newMat ) == false ) {
			newMat = new Material( oldMat );
			materialDictionary.Add( oldMat, newMat );
		}
		
		return newMat;
	}

	void OnEnable() {
		lightArray = gameObject.GetComponentsInChildren<Renderer>();
		startTime = Time.time;
		SetState( on );
		
		if( materialDictionary == null )
			materialDictionary = new Dictionary<Material, Material>();
		
		materialDictionary.Clear();
		// Assigning sharedMaterial puts the copy on the renderer without Unity creating a separate
		// instance per renderer.
		for( int i = 0; i < lightArray.Length; i++ )
			lightArray[i].sharedMaterial = CreateNewMaterial( lightArray[i].sharedMaterial );
	}
	
	void SetState(bool state)
	{
		// Intensity is written as a grey emission colour; values above 1, such as 10, make it
		// brighter than white.
		Color col = state ? new Color(onIntensity, onIntensity, onIntensity) : new Color(offIntensity, offIntensity, offIntensity);
	
		if( materialDictionary != null ) {
			foreach( KeyValuePair< Material, Material > m in materialDictionary ) {
				// Only the copied materials change; the source materials are never written.
				m.Value.SetColor( "_EmissionColor", col );
			}
		}
		
		if(lights!=null)
		{
			foreach(Light l in lights)
				l.intensity = state ? lightOnIntensity : lightOffIntensity;
		}
	}
	
	void Update () {
		float	t = Time.time - startTime;
		
		if( on ) {
			// The timer restarts at each switch, so one cycle lasts about onDuration plus
			// offDuration, checked once per frame.
			if( t > onDuration ) {
				startTime = Time.time;
				SetState( false );
				on = !on;
			}
		}
		else {
			if( t > offDuration ) {
				startTime = Time.time;
				SetState( true );
				on = !on;
			}
		}
	}

	void OnDestroy() {
	
		if( materialDictionary != null ) {
			foreach( KeyValuePair< Material, Material > m in materialDictionary ) {
				// Destroys the runtime copies, which are not assets.
				DestroyImmediate( m.Value );
			}
		}
	}
}
}
