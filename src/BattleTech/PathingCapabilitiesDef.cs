/*
 * Holds ten float parameters for pathing: grade range, steepness, grade multipliers, stair size,
 * and normal, backward and angle costs. An instance is built from explicit values or empty, ready
 * for loading. It serializes to JSON via JSONSerializationUtility and to a binary record via
 * SerializationStream. Size, Save and Load share one layout for that record: the description
 * followed by the ten floats in declaration order.
 */
using ZENVORIA.Util;

namespace BattleTech
{
    public class PathingCapabilitiesDef : IJsonTemplated, ISaveable
    {
        public BaseDescriptionDef Description { get; private set;} = null;

        public float MinGrade                { get; private set; } = 0.0f;

        public float MaxGrade                { get; private set; } = 0.0f;

        public float MaxSteepness            { get; private set; } = 0.0f;

        public float GradeMultiplier         { get; private set; } = 0.0f;

        public float GradeMultMaxAscending   { get; private set; } = 0.0f;

        public float GradeMultMaxDescending  { get; private set; } = 0.0f;

        public float MaxStairSize            { get; private set; } = 0.0f;

        public float MoveCostNormal          { get; private set; } = 0.0f;

        public float MoveCostBackward        { get; private set; } = 0.0f;

        public float PathingAngleCost        { get; private set; } = 0.0f;

        /// <summary>
        /// Parameters share the property names and are copied one to one. Description is kept as
        /// given and must not be null for Size, Save and Load.
        /// </summary>
        public PathingCapabilitiesDef(BaseDescriptionDef Description, float MinGrade, float MaxGrade, float MaxSteepness, float GradeMultiplier, float GradeMultMaxAscending, float GradeMultMaxDescending, float MaxStairSize, float MoveCostNormal, float MoveCostBackward, float PathingAngleCost)
        {
            this.Description = Description;
            this.MinGrade = MinGrade;
            this.MaxGrade = MaxGrade;
            this.MaxSteepness = MaxSteepness;
            this.GradeMultiplier = GradeMultiplier;
            this.GradeMultMaxAscending = GradeMultMaxAscending;
            this.GradeMultMaxDescending = GradeMultMaxDescending;
            this.MaxStairSize = MaxStairSize;
            this.MoveCostNormal = MoveCostNormal;
            this.MoveCostBackward = MoveCostBackward;
            this.PathingAngleCost = PathingAngleCost;
        }

        /// <summary>
        /// Every number stays 0 while an empty description is created, so Load, FromJSON and
        /// GenerateJSONTemplate can work on this instance.
        /// </summary>
        public PathingCapabilitiesDef()
        {
            Description = new BaseDescriptionDef();
        }

        #region Serialization       
		public int Size()
		{
			// The description size plus ten float slots, one per value Save writes. Keep this
			// count in step with Save and Load.
			return	this.Description.Size() +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
		}

		/// <summary>
		/// Returns true in every case, so callers that consult it never skip this record.
		/// </summary>
		public bool ShouldSave()
		{
			return true;
		}

		public void Save(SerializationStream stream)
		{
			this.Description.Save(stream);
			// The float order here is the record format, and Load reads the same sequence.
			stream.PutFloat(this.MinGrade);
			stream.PutFloat(this.MaxGrade);
			stream.PutFloat(this.MaxSteepness);
			stream.PutFloat(this.GradeMultiplier);
			stream.PutFloat(this.GradeMultMaxAscending);
			stream.PutFloat(this.GradeMultMaxDescending);
			stream.PutFloat(this.MaxStairSize);
			stream.PutFloat(this.MoveCostNormal);
			stream.PutFloat(this.MoveCostBackward);
			stream.PutFloat(this.PathingAngleCost);
		}

		public void Load(SerializationStream stream)
		{
			this.Description.Load(stream);
			// Reads back in Save's order. Any mismatch would shift every later value into the
			// wrong property without raising an error.
			this.MinGrade = stream.GetFloat();
			this.MaxGrade = stream.GetFloat();
			this.MaxSteepness = stream.GetFloat();
			this.GradeMultiplier = stream.GetFloat();
			this.GradeMultMaxAscending = stream.GetFloat();
			this.GradeMultMaxDescending = stream.GetFloat();
			this.MaxStairSize = stream.GetFloat();
			this.MoveCostNormal = stream.GetFloat();
			this.MoveCostBackward = stream.GetFloat();
			this.PathingAngleCost = stream.GetFloat();
		}

		public void LoadComplete()
		{
		}
		#endregion

		#region IJsonTemplated
		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<PathingCapabilitiesDef>(this);
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<PathingCapabilitiesDef>(this, json);
		}

		public string GenerateJSONTemplate()
		{
			// The template is the default instance: an empty description and all ten numbers 0.
			return JSONSerializationUtility.ToJSON<PathingCapabilitiesDef>(new PathingCapabilitiesDef());
		}
		#endregion
	}
}
