/*
 * An encounter object that marks a rectangular boundary of width by height units, 400 by 400 by
 * default, around its own position. GetRect first snaps that position to a 4-unit grid on x and z,
 * then builds a Rect in the x/z plane centred on the snapped point. In save games it writes only
 * the three position floats after the base data, and Size counts the same three floats. JSON
 * conversion goes through the shared utility.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    [ExecuteInEditMode]
    [SerializableContract("EncounterBoundaryRectGameLogic")]
    public class EncounterBoundaryRectGameLogic : EncounterObjectGameLogic
    {
        public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/EncounterBoundaryRect.prefab";
        public int width = 400, height = 400;

        public override TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.EncounterBoundaryRect;
            }
        }

        public Rect GetRect()
        {
            UpdateRectCenter();
            // Integer division halves the size, so an odd width of 401 gives a half of 200.
            // Example: a snapped center of (100, _, 248) with the default size gives a Rect at
            // (-100, 48) that is 400 by 400.
            Rect rect = new Rect(rectCenter.x - width / 2, rectCenter.z - height / 2, width, height);
            return rect;
        }

        private Vector3 oldPosition, rectCenter;

        /// <summary>
        /// Casting to int and dividing as integers both cut toward zero, so x = 103.7 becomes 103,
        /// then 25, then 100. A negative x of -5.5 becomes -4, so snapping always moves toward
        /// zero.
        /// </summary>
        private void UpdateRectCenter()
        {
            this.rectCenter.x = (int)this.Position.x / 4 * 4;
            // Height comes from the parent transform, so the object needs a parent. GetRect never
            // reads this value.
            this.rectCenter.y = this.transform.parent.position.y;
            this.rectCenter.z = (int)this.Position.z / 4 * 4;
        }

        public override int Size()
        {
            int size = 0;
            // The added bytes must match what Save writes: three floats after the base data.
            size += base.Size();

            // Add Position Size
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;     // this.Position.x
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;     // this.Position.y
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;     // this.Position.z

            return size;
        }

        public override bool ShouldSave() { return true; }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            // Load reads the floats back in this same x, y, z order, so the two methods must
            // change together.
            stream.PutFloat(this.Position.x);
            stream.PutFloat(this.Position.y);
            stream.PutFloat(this.Position.z);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            float x = stream.GetFloat();
            float y = stream.GetFloat();
            float z = stream.GetFloat();
            this.Position = new Vector3(x, y, z);
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is built from a new instance, so it shows the default width and height.
            EncounterBoundaryRectGameLogic instance = new EncounterBoundaryRectGameLogic();
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON(instance);
        }
    }
}
