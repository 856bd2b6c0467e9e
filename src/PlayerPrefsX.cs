/*
 * Static helpers over Unity PlayerPrefs that store arrays as a single delimited string. Numeric
 * arrays, boolean Arrays and UnityScript Arrays are joined with '|', while string[] uses a chosen
 * separator that defaults to newline. The array setters return false when an exception is thrown;
 * the '|' setters delete the key for empty input, so their getters return an empty array. Getters
 * split the stored string and parse each piece, and the overloads taking a default size build a
 * filled array only when the key is absent. The scalar methods pass straight through to
 * PlayerPrefs, with booleans kept as ints 1 and 0.
 */
using System;
using System.Text;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class PlayerPrefsX : UnityEngine.MonoBehaviour
{
    public static bool SetVector3(string key, UnityEngine.Vector3 vector)
    {
        // Stored as a three-float array, so (1, 2, 3) becomes "1|2|3" under the key.
        return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
    }

    public static UnityEngine.Vector3 GetVector3(string key)
    {
        float[] floatArray = GetFloatArray(key);
        // Fewer than three stored values, including a missing key, yields Vector3.zero. Extra
        // values are ignored.
        if (floatArray.Length >= 3)
        {
            return new UnityEngine.Vector3(floatArray[0], floatArray[1], floatArray[2]);
        }
        return UnityEngine.Vector3.zero;
    }

    /// <summary>
    /// Writes the elements joined by '|' with no trailing separator, so [4, 5, 6] is stored as
    /// "4|5|6". A null array throws on Length and is reported as false.
    /// </summary>
    public static bool SetIntArray(string key, int[] intArray)
    {
        try
        {
            if (intArray.Length > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                int i;
                // The loop stops before the last element, leaving i at Length - 1 for the final
                // append without a separator.
                for (i = 0; i < intArray.Length - 1; i++)
                {
                    stringBuilder.Append(intArray[i]).Append("|");
                }
                stringBuilder.Append(intArray[i]);
                UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            else
            {
                // Deleting the key instead of storing an empty string lets GetIntArray's HasKey
                // check return an empty array.
                UnityEngine.PlayerPrefs.DeleteKey(key);
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static int[] GetIntArray(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string stored = UnityEngine.PlayerPrefs.GetString(key);
            // "|"[0] is the '|' character. Each piece between separators becomes one parsed
            // element, so "4|5|6" gives three ints.
            string[] pieces = stored.Split(new char[] { "|"[0] });
            int[] values = new int[pieces.Length];
            for (int i = 0; i < pieces.Length; i++)
            {
                values[i] = UnityBuiltins.parseInt(pieces[i]);
            }
            return values;
        }
        return new int[0];
    }

    /// <summary>
    /// A stored value is returned whatever its length. Only a missing key produces defaultSize
    /// copies of defaultValue, so (key, 7, 3) on an absent key gives [7, 7, 7].
    /// </summary>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        int[] array = new int[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            array[i] = defaultValue;
        }
        return array;
    }

    /// <summary>
    /// Same encoding as SetIntArray, with each float appended in its default text form.
    /// </summary>
    public static bool SetFloatArray(string key, float[] floatArray)
    {
        try
        {
            if (floatArray.Length > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                int i;
                for (i = 0; i < floatArray.Length - 1; i++)
                {
                    stringBuilder.Append(floatArray[i]).Append("|");
                }
                stringBuilder.Append(floatArray[i]);
                UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            else
            {
                UnityEngine.PlayerPrefs.DeleteKey(key);
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reverses SetFloatArray by splitting on '|' and parsing each piece as a float.
    /// </summary>
    public static float[] GetFloatArray(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string stored = UnityEngine.PlayerPrefs.GetString(key);
            string[] pieces = stored.Split(new char[] { "|"[0] });
            float[] values = new float[pieces.Length];
            for (int i = 0; i < pieces.Length; i++)
            {
                values[i] = UnityBuiltins.parseFloat(pieces[i]);
            }
            return values;
        }
        return new float[0];
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        float[] array = new float[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            array[i] = defaultValue;
        }
        return array;
    }

    /// <summary>
    /// Joins with the given separator. An element that itself contains the separator reads back as
    /// several elements. An empty array is stored as "" and reads back as one empty string.
    /// </summary>
    public static bool SetStringArray(string key, string[] stringArray, char separator)
    {
        try
        {
            UnityEngine.PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static bool SetStringArray(string key, string[] stringArray)
    {
        return SetStringArray(key, stringArray, "\n"[0]);
    }

    /// <summary>
    /// Must use the same separator the array was written with. A missing key gives an empty array.
    /// </summary>
    public static string[] GetStringArray(string key, char separator)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return new string[0];
        }
        return UnityEngine.PlayerPrefs.GetString(key).Split(new char[] { separator });
    }

    public static string[] GetStringArray(string key)
    {
        if (!UnityEngine.PlayerPrefs.HasKey(key))
        {
            return new string[0];
        }
        return UnityEngine.PlayerPrefs.GetString(key).Split(new char[] { "\n"[0] });
    }

    /// <summary>
    /// When the key exists, the stored split is returned whatever defaultSize is. Only an absent
    /// key yields the filled default array.
    /// </summary>
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            return UnityEngine.PlayerPrefs.GetString(key).Split(new char[] { separator });
        }
        string[] array = new string[defaultSize];
        for (int i = 0; i < defaultSize; i++)
        {
            array[i] = defaultValue;
        }
        return array;
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
    }

    /// <summary>
    /// Same '|' encoding as SetIntArray, but for a UnityScript Array whose elements are appended
    /// through their string form.
    /// </summary>
    public static bool SetInts(string key, Array array)
    {
        try
        {
            if (array.length > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                int i;
                for (i = 0; i < array.length - 1; i++)
                {
                    stringBuilder.Append(array[i]).Append("|");
                }
                stringBuilder.Append(array[i]);
                UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            else
            {
                UnityEngine.PlayerPrefs.DeleteKey(key);
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns a new UnityScript Array of parsed ints, or an empty one when the key is missing.
    /// </summary>
    public static Array GetInts(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string stored = UnityEngine.PlayerPrefs.GetString(key);
            string[] pieces = stored.Split(new char[] { "|"[0] });
            Array values = new Array();
            for (int i = 0; i < pieces.Length; i++)
            {
                values.Add(UnityBuiltins.parseInt(pieces[i]));
            }
            return values;
        }
        return new Array();
    }

    public static bool SetFloats(string key, Array array)
    {
        try
        {
            if (array.length > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                int i;
                for (i = 0; i < array.length - 1; i++)
                {
                    stringBuilder.Append(array[i]).Append("|");
                }
                stringBuilder.Append(array[i]);
                UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            else
            {
                UnityEngine.PlayerPrefs.DeleteKey(key);
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static Array GetFloats(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string stored = UnityEngine.PlayerPrefs.GetString(key);
            string[] pieces = stored.Split(new char[] { "|"[0] });
            Array values = new Array();
            for (int i = 0; i < pieces.Length; i++)
            {
                values.Add(UnityBuiltins.parseFloat(pieces[i]));
            }
            return values;
        }
        return new Array();
    }

    /// <summary>
    /// Each element is unboxed as a bool and written as 1 for true or 0 for false, so [true, false,
    /// true] is stored as "1|0|1".
    /// </summary>
    public static bool SetBooleans(string key, Array array)
    {
        bool flag = default(bool);
        try
        {
            if (array.length > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                int i;
                for (i = 0; i < array.length - 1; i++)
                {
                    flag = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(array[i]);
                    stringBuilder.Append((!(flag ? true : false)) ? 0 : 1).Append("|");
                }
                flag = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(array[i]);
                stringBuilder.Append((!(flag ? true : false)) ? 0 : 1);
                UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            else
            {
                UnityEngine.PlayerPrefs.DeleteKey(key);
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static Array GetBooleans(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string stored = UnityEngine.PlayerPrefs.GetString(key);
            string[] pieces = stored.Split(new char[] { "|"[0] });
            Array values = new Array();
            for (int i = 0; i < pieces.Length; i++)
            {
                // Only a piece that parses to exactly 1 becomes true; any other value reads back
                // as false.
                values.Add(UnityBuiltins.parseInt(pieces[i]) == 1);
            }
            return values;
        }
        return new Array();
    }

    /// <summary>
    /// Elements are appended unescaped, so one containing '|' reads back as several strings.
    /// </summary>
    public static bool SetStrings(string key, Array array)
    {
        try
        {
            if (array.length > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                int i;
                for (i = 0; i < array.length - 1; i++)
                {
                    stringBuilder.Append(array[i]).Append("|");
                }
                stringBuilder.Append(array[i]);
                UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            else
            {
                UnityEngine.PlayerPrefs.DeleteKey(key);
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Pieces are returned as raw strings with no parsing.
    /// </summary>
    public static Array GetStrings(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string stored = UnityEngine.PlayerPrefs.GetString(key);
            string[] pieces = stored.Split(new char[] { "|"[0] });
            Array values = new Array();
            for (int i = 0; i < pieces.Length; i++)
            {
                values.Add(pieces[i]);
            }
            return values;
        }
        return new Array();
    }

    public static void SetBoolean(string key, bool bValue)
    {
        // Stored as an int so GetBoolean can read it back.
        UnityEngine.PlayerPrefs.SetInt(key, (!bValue) ? 0 : 1);
    }

    public static bool GetBoolean(string key)
    {
        // True only for a stored 1. A missing key reads as PlayerPrefs' default 0 and so gives
        // false.
        return UnityEngine.PlayerPrefs.GetInt(key) == 1;
    }

    /// <summary>
    /// The remaining methods forward directly to PlayerPrefs with no encoding.
    /// </summary>
    public static void SetInt(string key, int iValue)
    {
        UnityEngine.PlayerPrefs.SetInt(key, iValue);
    }

    public static int GetInt(string key)
    {
        return UnityEngine.PlayerPrefs.GetInt(key);
    }

    public static void SetFloat(string key, float fValue)
    {
        UnityEngine.PlayerPrefs.SetFloat(key, fValue);
    }

    public static float GetFloat(string key)
    {
        return UnityEngine.PlayerPrefs.GetFloat(key);
    }

    public static void SetString(string key, string szValue)
    {
        UnityEngine.PlayerPrefs.SetString(key, szValue);
    }

    public static string GetString(string key)
    {
        return UnityEngine.PlayerPrefs.GetString(key);
    }

    public static bool HasKey(string key)
    {
        return UnityEngine.PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        UnityEngine.PlayerPrefs.DeleteKey(key);
    }

    public static void DeleteAll()
    {
        UnityEngine.PlayerPrefs.DeleteAll();
    }
}
