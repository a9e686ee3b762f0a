// Stand-in for UnityScript's dynamic array (UnityScript.Lang.Array), with the members that
// Helicopter_Weapon_Script calls: push, length, the indexer and RemoveAt.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();
        public void push(object value) => items.Add(value);
        public int length => items.Count;
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public void RemoveAt(int index) => items.RemoveAt(index);
    }
}
