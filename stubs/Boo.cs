// Stand-in for the runtimes of Boo (Boo.Lang.dll) and UnityScript (UnityScript.Lang.dll), which
// the decompiled scripts call: string concatenation and UnityScript's Array.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
    }
}

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        // n empty slots.
        public Array(int n) { for (int i = 0; i < n; i++) items.Add(null); }

        public Array(IEnumerable values) { foreach (var v in values) items.Add(v); }

        // A typed copy, as float[] or GameObject[].
        public System.Array ToBuiltin(System.Type type)
        {
            var result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
            return result;
        }
    }
}
