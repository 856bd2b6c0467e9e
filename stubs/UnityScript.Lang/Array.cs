// Stand-in for UnityScript.Lang.Array (UnityScript's growable untyped list).
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : CollectionBase
    {
        public Array()
        {
        }

        // UnityScript semantics: an Array of that many empty (null) slots.
        public Array(int length)
        {
            for (int i = 0; i < length; i++) InnerList.Add(null);
        }

        public Array(params object[] items)
        {
            InnerList.AddRange(items);
        }

        public int length
        {
            get { return Count; }
        }

        public object this[int index]
        {
            get { return InnerList[index]; }
            set
            {
                // UnityScript grows the array to reach an index past its end.
                while (InnerList.Count <= index) InnerList.Add(null);
                InnerList[index] = value;
            }
        }

        public void Add(object value)
        {
            InnerList.Add(value);
        }

        // Appends and returns the new length.
        public int push(object value)
        {
            InnerList.Add(value);
            return Count;
        }

        // Sorts in place (ascending) and returns this Array.
        public Array Sort()
        {
            InnerList.Sort();
            return this;
        }

        // Reverses in place and returns this Array.
        public Array Reverse()
        {
            InnerList.Reverse();
            return this;
        }
    }
}
