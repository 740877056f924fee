// Stand-in for the designer scripting engine's TScript types, presets, ops, nodes, calls and values.
using System.Collections.Generic;
using ProtoBuf;

namespace TScript
{
    public class TsType
    {
        public string name;
        public TsType baseType;

        public TsType(string name, TsType baseType) { this.name = name; this.baseType = baseType; }

        public override string ToString() { return name; }
    }

    /// <summary>A named list of values of one type that a designer picks from.</summary>
    public class TsPreset
    {
        public class Entry
        {
            public string name;
            public object value;
            public string display;
        }

        public string category;
        public string name;
        public TsType type;
        public readonly List<Entry> values = new List<Entry>();

        public TsPreset(string category, string name, TsType type) { this.category = category; this.name = name; this.type = type; }

        public void DeclareValue(string name, object value, string display)
        {
            values.Add(new Entry { name = name, value = value, display = display });
        }

        /// <summary>The value declared at this position, or null when there is none.</summary>
        public object getValue(int index)
        {
            return index >= 0 && index < values.Count ? values[index].value : null;
        }
    }

    public class TsOpInput
    {
        public string name;
        public TsType type;
        public TsPreset preset;
    }

    public class TsOp
    {
        public string category;
        public string name;
        public TsType returnType;
        public TsOpFunction function;
        /// <summary>In declaration order, which is the order of the handler's inputs array.</summary>
        public readonly List<TsOpInput> inputs = new List<TsOpInput>();

        public TsOp(string category, string name, TsType returnType, TsOpFunction function)
        {
            this.category = category; this.name = name; this.returnType = returnType; this.function = function;
        }

        public TsOpInput DeclareInput(string name, TsType type)
        {
            var input = new TsOpInput { name = name, type = type };
            inputs.Add(input);
            return input;
        }

        public TsOpInput DeclareInput(string name, TsPreset preset)
        {
            var input = new TsOpInput { name = name, type = preset.type, preset = preset };
            inputs.Add(input);
            return input;
        }

        public object Run(TsEnvironment env, object[] inputs)
        {
            return function == null ? null : function(env, inputs);
        }
    }

    /// <summary>An op bound to its inputs (values, variants or other nodes), ready to run.</summary>
    public class TsNode
    {
        public TsOp op;
        public object[] inputs;

        public TsNode(TsOp op, object[] inputs) { this.op = op; this.inputs = inputs; }

        public object Evaluate(TsEnvironment env) { return op.Run(env, inputs); }
    }

    /// <summary>Stored form of an op call: the op's name and its inputs; a call without an op is a literal value.</summary>
    [ProtoContract]
    public class TsCall
    {
        [ProtoMember(1)] public string op;
        [ProtoMember(2)] public List<TsCall> inputs = new List<TsCall>();
        [ProtoMember(3)] public TsVariant value;
    }

    /// <summary>Stored list of calls: the actions to run, or the conditions that must all hold.</summary>
    [ProtoContract]
    public class TsBlock
    {
        [ProtoMember(1)] public List<TsCall> ops = new List<TsCall>();
    }

    public enum TsVariantType { tNone, tInt, tFloat, tBool, tString }

    [ProtoContract]
    public class TsVariableRef
    {
        [ProtoMember(1)] public string name;
    }

    /// <summary>A typed value; with variableref_value set it is a script variable whose current value the typed fields hold.</summary>
    [ProtoContract]
    public class TsVariant
    {
        [ProtoMember(1)] public TsVariantType type;
        [ProtoMember(2)] public int int_value;
        [ProtoMember(3)] public float float_value;
        [ProtoMember(4)] public bool bool_value;
        [ProtoMember(5)] public string string_value;
        [ProtoMember(6)] public TsVariableRef variableref_value;

        public object Value
        {
            get
            {
                switch (type)
                {
                    case TsVariantType.tInt: return int_value;
                    case TsVariantType.tFloat: return float_value;
                    case TsVariantType.tBool: return bool_value;
                    case TsVariantType.tString: return string_value;
                    default: return null;
                }
            }
        }
    }

    public class TsTrigger
    {
        public string name;
    }
}
