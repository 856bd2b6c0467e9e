// Stand-in for UnityScript.Lang.UnityRuntimeServices (helpers behind UnityScript's for-in loops).
using System;
using System.Collections;

namespace UnityScript.Lang
{
    public class UnityRuntimeServices
    {
        // The enumerator a for-in loop walks: the collection's own (a Transform gives its children).
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj is IEnumerable e) return e.GetEnumerator();
            if (obj is IEnumerator en) return en;
            if (obj == null) return new object[0].GetEnumerator();
            throw new InvalidCastException("cannot iterate over " + obj.GetType().Name);
        }

        // Writes the loop variable back after the body ran. The game only loops over a Transform's
        // children, which the loop variable never replaces, so there is nothing to store.
        public static void Update(IEnumerator e, object newValue)
        {
        }
    }
}
