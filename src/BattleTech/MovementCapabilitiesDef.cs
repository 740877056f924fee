/*
 * Holds one set of movement limits: walk and sprint distances, plus the linear, radial and jump
 * velocities and accelerations. An instance is built either from explicit values or empty, ready
 * to be filled by loading. The values travel two ways: as JSON through JSONSerializationUtility,
 * and as a binary record through SerializationStream. For the binary record, Size, Save and Load
 * must cover the same twelve floats, after the description, in the same order.
 * CheckAndFixRadialAcceleration raises radial acceleration to its minimum and logs the definition
 * that was wrong.
 */
using UnityEngine;
using ZENVORIA.Util;

namespace BattleTech
{
    public class MovementCapabilitiesDef : IJsonTemplated, ISaveable
    {
        public BaseDescriptionDef Description { get; private set; } = null;

		public float MaxWalkDistance { get; private set; } = 0.0f;
		public float MaxSprintDistance { get; private set; } = 0.0f;

		public float WalkVelocity { get; private set; }
		public float RunVelocity { get; private set; }
        public float SprintVelocity { get; private set; }
        public float LimpVelocity { get; private set; }

		public float WalkAcceleration { get; private set; }
        public float SprintAcceleration { get; private set; }

        public float MaxRadialVelocity { get; private set; }
        public float MaxRadialAcceleration { get; private set; }

        public float MaxJumpVel { get; private set; }
        public float MaxJumpAccel { get; private set; }
        public float MaxJumpVerticalAccel { get; private set; }

        /// <summary>
        /// Each argument is copied into its property. Description is stored as given, and Size,
        /// Save, Load and CheckAndFixRadialAcceleration all dereference it, so it must not be null.
        /// </summary>
        public MovementCapabilitiesDef(BaseDescriptionDef Description, float walk, float sprint, float walkVel, float sprintVel, float limpVel, float walkAccel, float sprintAccel, float maxRadVel, float maxRadAccel, float maxJumpVel, float maxJumpAccel, float maxJumpVertAccel)
        {
            this.Description = Description;
            this.MaxWalkDistance = walk;
            this.MaxSprintDistance = sprint;
            this.WalkVelocity = walkVel;
            this.SprintVelocity = sprintVel;
            this.LimpVelocity = limpVel;
            this.WalkAcceleration = walkAccel;
            this.SprintAcceleration = sprintAccel;
			this.MaxRadialVelocity = maxRadVel;
			this.MaxRadialAcceleration = maxRadAccel;

			this.MaxJumpVel = maxJumpVel;
            this.MaxJumpAccel = maxJumpAccel;
            this.MaxJumpVerticalAccel = maxJumpVertAccel;
		}

		/// <summary>
		/// Every number stays 0, but an empty description is created, so this instance can go
		/// straight into Load or FromJSON and can be serialized as a template.
		/// </summary>
		public MovementCapabilitiesDef()
		{
			Description = new BaseDescriptionDef();
		}

        public override string ToString()
        {
            // base is object here, so this yields the type's full name. Only the walk/sprint
            // velocity and acceleration and the radial pair are shown; distances, limp and jump
            // values are not.
            return base.ToString() + "... Vel: " + WalkVelocity + " / " + SprintVelocity + "; Accel: " + WalkAcceleration + " / " + SprintAcceleration + "; RadialAccel: " + MaxRadialAcceleration + "; MaxRadVel: " + MaxRadialVelocity;
        }

        /// <summary>
        /// Enforces MaxRadialAcceleration &gt;= 2 × MaxRadialVelocity. With velocity 90 and
        /// acceleration 120, 120 &lt; 180, so an error naming the description is logged and
        /// acceleration becomes 180. Exactly 180 passes untouched, and velocity is never changed.
        /// </summary>
        public void CheckAndFixRadialAcceleration()
        {
            if(MaxRadialAcceleration < (MaxRadialVelocity*2.0f))
            {
                Debug.LogError("Error in MovementCapabilitiesDef: MaxRadialAccel should be at least twice as big as MaxRadialVel; error in " + Description.Name);
                MaxRadialAcceleration = (MaxRadialVelocity * 2.0f);
            }
        }

		#region Serialization       
		public int Size()
		{
			// The description's own size plus one float slot for each of the twelve values Save
			// writes. Adding a saved value means adding a term here.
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
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
				ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
		}

		public bool ShouldSave()
		{
			return true;
		}

		public void Save(SerializationStream stream)
		{
			// The description is written first and Load reads it first, so the order of these
			// writes is the record format.
			this.Description.Save(stream);

			stream.PutFloat(MaxWalkDistance);
			stream.PutFloat(MaxSprintDistance);
			stream.PutFloat(WalkVelocity);
			stream.PutFloat(SprintVelocity);
			stream.PutFloat(LimpVelocity);
			stream.PutFloat(WalkAcceleration);
			stream.PutFloat(SprintAcceleration);
			stream.PutFloat(MaxRadialVelocity);
			stream.PutFloat(MaxRadialAcceleration);
			stream.PutFloat(MaxJumpVel);
			stream.PutFloat(MaxJumpAccel);
			stream.PutFloat(MaxJumpVerticalAccel);
		}

		public void Load(SerializationStream stream)
		{
			// Must mirror Save exactly: each GetFloat takes the next value in the stream, so
			// swapping two lines would silently load one property's value into another.
			this.Description.Load(stream);

			MaxWalkDistance = stream.GetFloat();
			MaxSprintDistance = stream.GetFloat();
			WalkVelocity = stream.GetFloat();
			SprintVelocity = stream.GetFloat();
			LimpVelocity = stream.GetFloat();
			WalkAcceleration = stream.GetFloat();
			SprintAcceleration = stream.GetFloat();
			MaxRadialVelocity = stream.GetFloat();
			MaxRadialAcceleration = stream.GetFloat();
			MaxJumpVel = stream.GetFloat();
			MaxJumpAccel = stream.GetFloat();
			MaxJumpVerticalAccel = stream.GetFloat();
		}

		public void LoadComplete()
		{
		}
		#endregion

		#region IJsonTemplated
		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<MovementCapabilitiesDef>(this);
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<MovementCapabilitiesDef>(this, json);
		}

		public string GenerateJSONTemplate()
		{
			// The template is the default instance: an empty description and every number 0.
			return JSONSerializationUtility.ToJSON<MovementCapabilitiesDef>(new MovementCapabilitiesDef());
		}
		#endregion
	}
}
