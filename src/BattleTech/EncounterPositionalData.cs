using System.Collections.Generic;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	/// <summary>
	/// Entries are matched back to scene objects by guid, not by name, so renaming objects does not
	/// break a saved layout.
	/// </summary>
	public class EncounterPositionalData : IJsonTemplated
    {
		
	    /// <summary>
		/// Takes a list of EncounterObjectGameLogic positions and populates data for each one of the object's name, guid and position.
		/// </summary>
	    public void PopulateListFromEncounterLayer(EncounterLayerData encounterLayerData)
	    {
		    // Replaces rather than appends, so repeated calls never accumulate duplicate entries
		    // from earlier captures.
		    this.positionalEntryList = new List<PositionalEntry>();
		    
		    // Loop through all EncounterObjectGameLogic scripts on the child objects of the encounter layer data
		    foreach (EncounterObjectGameLogic encounterObject in encounterLayerData.GetComponentsInChildren<EncounterObjectGameLogic>())
		    {
			    // Each entry captures the object's state at this moment; later moves to the scene
			    // object are not reflected until this method is called again.
			    PositionalEntry positionalEntry = new PositionalEntry(encounterObject);
			    positionalEntryList.Add(positionalEntry);
		    }
	    }

	    
	    /// <summary>
		/// Takes an encounter layer data object and loops through all the child game objects with EncounterObjectGameLogic scripts,
		/// and tries to find the same Guid id's in the list of positional data, and sets the position of the game object.
		/// </summary>
	    public void ApplyPositionDataToEncounterLayer(EncounterLayerData encounterLayerData)
	    {
			// Gets a dictionary for the guid of each encounter object
		    Dictionary<string, EncounterObjectGameLogic> encounterObjectsDictionary = encounterLayerData.BuildEncounterObjectDictionary();;
		    
		    // Loop through the positional entries in the list
		    foreach (PositionalEntry positionalEntry in this.positionalEntryList)
		    {
			    // Find the encounter object dictionary key that matches the positional entry's guid string.
			    if (encounterObjectsDictionary.ContainsKey(positionalEntry.encounterObjectGuid))
			    {
				    // Grabs the game logic script attached to the same game object
				    EncounterObjectGameLogic encounterObjectGameLogic = encounterObjectsDictionary[positionalEntry.encounterObjectGuid];

				    // Sets the position of the object we are eventually trying to move
				    encounterObjectGameLogic.Position = positionalEntry.position;
			    }
			    else
			    {
				    // A missing guid is logged and skipped rather than thrown, so the remaining
				    // entries are still applied.
				    Debug.LogError($"[{positionalEntry.name}]-[{positionalEntry.encounterObjectGuid}] wasn't found in the encounter layer.", encounterLayerData);
			    }
		    }
	    }
	    
	    
		/// <summary>
		/// Converts the encounter positional data object into a JSON string.
		/// </summary>
		/// <returns>The JSON string.</returns>
		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<EncounterPositionalData>(this);
		}

		/// <summary>
		/// Populates the EncounterPositionalData object with the JSON string passed in.
		/// </summary>
		/// <param name="json">JSON string.</param>
		public void FromJSON(string json)
		{
			// Fills this existing instance in place instead of returning a new one, so callers
			// keep their reference.
			JSONSerializationUtility.FromJSON<EncounterPositionalData>(this, json);
		}

		/// <summary>
		/// Generates a JSON of an EncounterPositionalData object.
		/// </summary>
		/// <returns>The JSON template.</returns>
		public string GenerateJSONTemplate()
		{
			// Serializes a fresh instance, so the template holds the default empty list rather
			// than this object's entries.
			return JSONSerializationUtility.ToJSON<EncounterPositionalData>(new EncounterPositionalData());
		}

		/// <summary>
		/// Initialized so ApplyPositionDataToEncounterLayer and ToJSON work on a new instance
		/// before any population or load.
		/// </summary>
		public List<PositionalEntry> positionalEntryList = new List<PositionalEntry>();
    }
}
