// Stand-in for the 1.x patching library's namespace Harmony: a thin Traverse shim that hands on to HarmonyLib.Traverse (Lib.Harmony 2.x). Only the members that src calls.
using System;

namespace Harmony
{
    public class Traverse
    {
        readonly HarmonyLib.Traverse inner;

        Traverse(HarmonyLib.Traverse inner) { this.inner = inner; }

        public static Traverse Create(Type type) { return new Traverse(HarmonyLib.Traverse.Create(type)); }

        public static Traverse Create(object root) { return new Traverse(HarmonyLib.Traverse.Create(root)); }

        public Traverse Field(string name) { return new Traverse(inner.Field(name)); }

        public object GetValue() { return inner.GetValue(); }

        public T GetValue<T>() { return inner.GetValue<T>(); }

        public override string ToString() { return inner.ToString(); }
    }
}
