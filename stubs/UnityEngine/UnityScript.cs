// Stand-in for the UnityScript and Boo runtime that Unity ships: only what the scripts in src/ call.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items;

        public Array(params object[] items)
        {
            this.items = new List<object>(items);
        }

        public static implicit operator Array(System.Array items)
        {
            return new Array(items.Cast<object>().ToArray());
        }

        public int length { get { return items.Count; } }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Push(params object[] values)
        {
            items.AddRange(values);
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
        public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
        public static float parseFloat(float value) { return value; }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value) { return System.Convert.ToInt32(value); }
    }
}
