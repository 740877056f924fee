// Stand-in for the designer scripting engine's TScript.TsEnvironment: declares types, presets and ops, builds op nodes and runs them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using isogame;

namespace TScript
{
    public delegate object TsOpFunction(TsEnvironment env, object[] inputs);

    public class TsEnvironment
    {
        private static TsEnvironment instance;

        private readonly Dictionary<string, TsType> types = new Dictionary<string, TsType>();
        private readonly Dictionary<string, TsPreset> presets = new Dictionary<string, TsPreset>();
        private readonly Dictionary<string, TsOp> ops = new Dictionary<string, TsOp>();

        /// <summary>Triggers known by name, for GetTrigger.</summary>
        public readonly Dictionary<string, TsTrigger> Triggers = new Dictionary<string, TsTrigger>();

        /// <summary>The arguments of the action list being run.</summary>
        public GenericArgs Args { get; private set; }

        /// <summary>
        /// The shared environment. On first use it holds the built-in types and presets and every op
        /// library found in the loaded assemblies (a public class in namespace TScript.Ops with
        /// a static Declare(TsEnvironment)).
        /// </summary>
        public static TsEnvironment Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TsEnvironment();
                    instance.DeclareLibraries();
                }
                return instance;
            }
            set { instance = value; }
        }

        public TsEnvironment()
        {
            foreach (string name in new[] { "void", "int", "float", "bool", "string" })
                DeclareType(name);
            TsPreset arith = DeclarePreset("Operators", "Arithmetic Ops", GetType("int"));
            string[] arithOps = { "+", "-", "*", "/" };
            for (int i = 0; i < arithOps.Length; i++) arith.DeclareValue(arithOps[i], i, arithOps[i]);
            TsPreset comp = DeclarePreset("Operators", "Comparison Ops", GetType("int"));
            string[] compOps = { "==", "!=", "<", "<=", ">", ">=" };
            for (int i = 0; i < compOps.Length; i++) comp.DeclareValue(compOps[i], i, compOps[i]);
        }

        public void DeclareLibraries()
        {
            string self = typeof(TsEnvironment).Assembly.GetName().Name;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (Array.TrueForAll(assembly.GetReferencedAssemblies(), n => n.Name != self)) continue;
                Type[] found;
                try { found = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException x) { found = x.Types; }
                foreach (Type t in found)
                {
                    if (t == null || t.Namespace != "TScript.Ops" || !t.IsPublic) continue;
                    MethodInfo declare = t.GetMethod("Declare", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(TsEnvironment) }, null);
                    if (declare != null) declare.Invoke(null, new object[] { this });
                }
            }
        }

        public TsType DeclareType(string name, TsType baseType = null)
        {
            var type = new TsType(name, baseType);
            types[name] = type;
            return type;
        }

        public TsType GetType(string name)
        {
            TsType type;
            return types.TryGetValue(name, out type) ? type : null;
        }

        public TsPreset DeclarePreset(string category, string name, TsType type)
        {
            var preset = new TsPreset(category, name, type);
            presets[name] = preset;
            return preset;
        }

        public TsPreset GetPreset(string name)
        {
            TsPreset preset;
            return presets.TryGetValue(name, out preset) ? preset : null;
        }

        public TsOp DeclareOp(string category, string name, TsType returnType, TsOpFunction function)
        {
            var op = new TsOp(category, name, returnType, function);
            ops[name] = op;
            return op;
        }

        public TsOp GetOp(string name)
        {
            TsOp op;
            return name != null && ops.TryGetValue(name, out op) ? op : null;
        }

        /// <summary>Looks an op up by name and runs it with the given inputs; an unknown op throws.</summary>
        public object RunOp(string name, params object[] inputs)
        {
            TsOp op = GetOp(name);
            if (op == null) throw new KeyNotFoundException("No TScript op named " + name);
            return op.Run(this, inputs);
        }

        public TsTrigger GetTrigger(string name)
        {
            TsTrigger trigger;
            return name != null && Triggers.TryGetValue(name, out trigger) ? trigger : null;
        }

        /// <summary>Runs an op node to its value; any other value is its own value.</summary>
        public object Eval(object val)
        {
            var node = val as TsNode;
            return node != null ? node.Evaluate(this) : val;
        }

        public int ToInt(object val)
        {
            val = Eval(val);
            if (val is TsVariant && ((TsVariant)val).variableref_value != null) return ((TsVariant)val).int_value;
            val = Value(val);
            if (val == null) return 0;
            if (val is string) { int i; return int.TryParse((string)val, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0; }
            return val is IConvertible ? Convert.ToInt32(val, CultureInfo.InvariantCulture) : 0;
        }

        public float ToFloat(object val)
        {
            val = Eval(val);
            if (val is TsVariant && ((TsVariant)val).variableref_value != null) return ((TsVariant)val).float_value;
            val = Value(val);
            if (val == null) return 0f;
            if (val is string) { float f; return float.TryParse((string)val, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f; }
            return val is IConvertible ? Convert.ToSingle(val, CultureInfo.InvariantCulture) : 0f;
        }

        public bool ToBool(object val)
        {
            val = Eval(val);
            if (val is TsVariant && ((TsVariant)val).variableref_value != null) return ((TsVariant)val).bool_value;
            val = Value(val);
            if (val == null) return false;
            if (val is string) { bool b; return bool.TryParse((string)val, out b) ? b : ToInt(val) != 0; }
            return val is IConvertible ? Convert.ToBoolean(val, CultureInfo.InvariantCulture) : true;
        }

        public string ToString(object val)
        {
            val = Eval(val);
            if (val is TsVariant && ((TsVariant)val).variableref_value != null) return ((TsVariant)val).string_value;
            val = Value(val);
            return val == null ? null : Convert.ToString(val, CultureInfo.InvariantCulture);
        }

        private static object Value(object val)
        {
            var variant = val as TsVariant;
            return variant != null ? variant.Value : val;
        }

        /// <summary>
        /// A call naming an op becomes a node of that op, its inputs nodes in turn; a call naming
        /// no op is a literal: its variant's value, or the variant itself when it refers to a variable.
        /// </summary>
        public TsNode createNodeFromTsCall(TsCall call)
        {
            var inputs = new object[call.inputs.Count];
            for (int i = 0; i < inputs.Length; i++)
            {
                TsCall input = call.inputs[i];
                if (input == null) continue;
                if (!string.IsNullOrEmpty(input.op)) inputs[i] = createNodeFromTsCall(input);
                else if (input.value != null) inputs[i] = input.value.variableref_value != null ? input.value : input.value.Value;
            }
            TsOp op = GetOp(call.op);
            if (op == null) throw new KeyNotFoundException("No TScript op named " + call.op);
            return new TsNode(op, inputs);
        }

        public void executeActionList(List<TsNode> actions, GenericArgs args)
        {
            GenericArgs previous = Args;
            Args = args;
            try
            {
                foreach (TsNode node in actions) node.Evaluate(this);
            }
            finally { Args = previous; }
        }

        /// <summary>True when every condition of the block holds; an empty or missing block holds.</summary>
        public bool evaluateConditionBlock(TsBlock block)
        {
            if (block == null) return true;
            foreach (TsCall call in block.ops)
                if (call != null && !ToBool(createNodeFromTsCall(call))) return false;
            return true;
        }
    }
}
