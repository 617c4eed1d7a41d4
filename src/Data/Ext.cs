/*
 * String parsing helpers that return a caller-chosen default instead of throwing. TryParse sets
 * its out value to zero or false on failure, so the default is returned explicitly; for example
 * "abc".ToInt(5) gives 5.
 */
namespace Sysato.Modules.CopySafePDF.Data
{
    public static class Ext
    {
        public static bool ToBool(this string s, bool defaultValue = false)
        {
            var ret = defaultValue;
            if (!bool.TryParse(s, out ret))
                return defaultValue;
            else
                return ret;
        }

        public static int ToInt(this string s, int defaultValue = 0)
        {
            var ret = defaultValue;
            if (!int.TryParse(s, out ret))
                return defaultValue;
            else
                return ret;
        }
    }
}
