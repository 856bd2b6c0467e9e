// Stand-in for UnityScript.Lang.UnityBuiltins (UnityScript's global parseInt/parseFloat functions).
using System.Globalization;

namespace UnityScript.Lang
{
    public class UnityBuiltins
    {
        // Text is read with '.' as the decimal point whatever the machine's language; bad text throws FormatException.
        public static float parseFloat(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float parseFloat(float value)
        {
            return value;
        }

        public static float parseFloat(int value)
        {
            return value;
        }

        public static int parseInt(string value)
        {
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static int parseInt(int value)
        {
            return value;
        }
    }
}
