// Stand-in for UnityScript's runtime (UnityScript.Lang and Boo.Lang.Runtime): only what the game's
// scripts call.
using System;

namespace UnityScript.Lang
{
    /// <summary>The items that it is given, by index.</summary>
    public class Array
    {
        readonly object[] items;
        public Array(params object[] items) { this.items = items; }
        public object this[int index] { get { return items[index]; } }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Any boxed number to float.</summary>
        public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
    }
}
