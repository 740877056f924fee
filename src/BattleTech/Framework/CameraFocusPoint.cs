/*
 * Names a point the camera can focus on by holding a reference to an encounter object, with JSON
 * round-tripping and copying. Building from a live object stores only its name and GUID, not the
 * object itself; Copy builds a separate EncounterObjectRef so the two points do not share a
 * reference.
 */
using System;

using UnityEngine;

using ZENVORIA.Util;

using BattleTech.Common;

namespace BattleTech.Framework
{
  [Serializable]
  public class CameraFocusPoint : IJsonTemplated, Common.ICopyable<CameraFocusPoint>
  {
    public string name = "";
    public EncounterObjectRef encounterObject = new EncounterObjectRef();

    public CameraFocusPoint()
    {
    }

    public CameraFocusPoint(EncounterObjectGameLogic encounterObject)
    {
      this.name = encounterObject.Name;
      this.encounterObject.EncounterObjectGuid = encounterObject.encounterObjectGuid;
    }

    public String ToJSON()
    {
      return JSONSerializationUtility.ToJSON(this);
    }

    public void FromJSON(String json)
    {
      JSONSerializationUtility.FromJSON(this, json);
    }

    public String GenerateJSONTemplate()
    {
      // The template is the JSON of a fresh instance, so it shows an empty name and an empty
      // object reference.
      return JSONSerializationUtility.ToJSON(new CameraFocusPoint());
    }

    public CameraFocusPoint Copy()
    {
      return new CameraFocusPoint()
      {
        name = this.name,
        encounterObject = new EncounterObjectRef(this.encounterObject)
      };
    }
  }
}
