/*
 * Holds one typed AI behavior setting, a float, int, bool or string, along with the tag that says
 * which kind it is. Each typed setter also sets the tag, so the last setter used decides the type.
 * The getters do not check the tag, and the values not in use keep whatever they held before.
 */
using System;
using fastJSON;
using BattleTech;
using BattleTech.Serialization;

[SerializableContract("BehaviorVariableValue")]
public class BehaviorVariableValue : IGuid
{
	/// <summary>
	/// Reflects the last typed constructor or setter used. The getters never read it.
	/// </summary>
	[SerializableMember(SerializationTarget.SaveGame)]
	public BehaviorVariableValue.BehaviorVariableType type;

	/// <summary>
	/// Only these private fields are marked JsonSerialized, while the public properties are
	/// JsonIgnore. This way each value is written once, through its field.
	/// </summary>
	[JsonSerialized]
	[SerializableMember(SerializationTarget.SaveGame)]
	private float floatVal;

	[JsonSerialized]
	[SerializableMember(SerializationTarget.SaveGame)]
	private int intVal;

	[JsonSerialized]
	[SerializableMember(SerializationTarget.SaveGame)]
	private bool boolVal;

	[JsonSerialized]
	[SerializableMember(SerializationTarget.SaveGame)]
	private string stringVal;

	[SerializableMember(SerializationTarget.SaveGame)]
	public string GUID { get; private set; }

	public BehaviorVariableValue()
	{
	}

	public BehaviorVariableValue(float f)
	{
		this.type = BehaviorVariableValue.BehaviorVariableType.Float;
		this.FloatVal = f;
	}

	public BehaviorVariableValue(int i)
	{
		this.type = BehaviorVariableValue.BehaviorVariableType.Int;
		this.IntVal = i;
	}

	public BehaviorVariableValue(bool b)
	{
		this.type = BehaviorVariableValue.BehaviorVariableType.Bool;
		this.BoolVal = b;
	}

	public BehaviorVariableValue(string s)
	{
		this.type = BehaviorVariableValue.BehaviorVariableType.String;
		this.StringVal = s;
	}

	/// <summary>
	/// Sets only the type tag, leaving the value fields at 0, false and null.
	/// </summary>
	public static BehaviorVariableValue NullBehaviorVariableValueWithType(BehaviorVariableValue.BehaviorVariableType type)
	{
		return new BehaviorVariableValue
		{
			type = type
		};
	}

	public void SetGuid(string newGuid)
	{
		this.GUID = newGuid;
	}

	/// <summary>
	/// Virtual, so a subclass can supply its own value. The setter always switches the tag to
	/// Float.
	/// </summary>
	[JsonIgnore]
	public virtual float FloatVal
	{
		get
		{
			return this.floatVal;
		}
		set
		{
			this.type = BehaviorVariableValue.BehaviorVariableType.Float;
			this.floatVal = value;
		}
	}

	[JsonIgnore]
	public virtual int IntVal
	{
		get
		{
			return this.intVal;
		}
		set
		{
			this.type = BehaviorVariableValue.BehaviorVariableType.Int;
			this.intVal = value;
		}
	}

	[JsonIgnore]
	public virtual bool BoolVal
	{
		get
		{
			return this.boolVal;
		}
		set
		{
			this.type = BehaviorVariableValue.BehaviorVariableType.Bool;
			this.boolVal = value;
		}
	}

	[JsonIgnore]
	public virtual string StringVal
	{
		get
		{
			return this.stringVal;
		}
		set
		{
			this.type = BehaviorVariableValue.BehaviorVariableType.String;
			this.stringVal = value;
		}
	}

	[SerializableEnum("BehaviorVariableValueBehaviorVariableType")]
	public enum BehaviorVariableType
	{
		Undefined,
		Float,
		Int,
		Bool,
		String,
		/// <summary>
		/// No constructor or setter in this class sets this kind.
		/// </summary>
		EncounterObjectGameLogic
	}
}
