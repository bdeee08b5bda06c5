using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;

public static class GameObjectEx
{
    public static int ToInt(this string source)
    {
        if (source == null)
            return 0;
        else
            return int.Parse(source);
    }

    public static int ToInt(this object source)
    {
        if (source == null)
            return 0;
        else
        {
            var temp = source.ToString();
            if (string.IsNullOrEmpty(temp))
                return 0;
            return int.Parse(temp);
        }
    }

    /// <summary>
    /// Null or an empty `ToString()` gives `defaultValue`. Any other text still goes to `int.Parse`
    /// and throws if it is not a number.
    /// </summary>
    public static int ToInt(this object source, int defaultValue)
    {
        if (source == null || source.ToString().Length == 0)
        {
            return defaultValue;
        }
        return int.Parse(source.ToString());
    }

    /// <summary>
    /// Steps down and wraps from below `min` to `max`. With the defaults, `2.GetLast()` is 1 and
    /// `1.GetLast()` is 3.
    /// </summary>
    public static int GetLast(this int i, int min = 1, int max = 3)
    {
        if (i - 1 < min)
        {
            return max;
        }
        else
        {
            return i - 1;
        }
    }

    /// <summary>
    /// Steps up and wraps from above `max` to `min`. With the defaults, `3.GetNext()` is 1.
    /// </summary>
    public static int GetNext(this int i, int min = 1, int max = 3)
    {
        if (i + 1 > max)
        {
            return min;
        }
        else
        {
            return i + 1;
        }
    }

    public static float ToFloat(this object source)
    {
        if (source == null)
            return 0f;
        else
            return float.Parse(source.ToString());
    }

    public static float ToFloat(this object source, float defaultValue)
    {
        if (source == null)
            return defaultValue;
        else
            return float.Parse(source.ToString());
    }

    /// <summary>
    /// Only text that `bool.Parse` accepts ("true" or "false") converts, and anything else throws.
    /// </summary>
    public static bool ToBool(this object source, bool defaultValue)
    {
        if (source == null)
            return defaultValue;
        else
            return bool.Parse(source.ToString().ToLower());
    }

    public static bool Valid(this string source)
    {
        return !string.IsNullOrEmpty(source);
    }

    public static float ToFloat(this string source)
    {
        float result;
        try
        {
            result = float.Parse(source);
        }
        catch
        {
            result = 0f;
        }
        return result;
    }

    /// <summary>
    /// Text is first passed through `ToStringUTF8ToASCII`, so non-ASCII characters are removed
    /// before parsing. The result is 0 if parsing still fails.
    /// </summary>
    public static float ToFloatSafe(this string source)
    {
        var s = source.ToStringUTF8ToASCII();
        float result;
        try
        {
            result = float.Parse(s);
        }
        catch
        {
            result = 0f;
        }
        return result;
    }

    public static string ToStringSafe(this object source)
    {
        if (source == null || string.IsNullOrEmpty(source.ToString()))
        {
            return "";
        }
        else
        {
            return source.ToString().Trim();
        }
    }

    public static string ToStringParseUnicode(this object source)
    {
        string result;
        try
        {
            result = UnicodeConverter.ToChinese(source.ToStringSafe());
        }
        catch
        {
            result = source.ToStringSafe();
        }
        return result;
    }

    public static string ToStringUTF8ToASCII(this string source)
    {
        string result;
        try
        {
            var b = System.Text.Encoding.UTF8.GetBytes(source);
            // ASCII decoding turns each byte above 127 into '?', and every '?' is then removed, so
            // only ASCII characters survive.
            result = System.Text.Encoding.ASCII.GetString(b).Replace("?", "");
        }
        catch
        {
            result = source;
        }
        return result;
    }

    public static string ToStringUnicodeToUTF8(this string source)
    {
        string result;
        try
        {
            var b = System.Text.Encoding.Unicode.GetBytes(source);
            result = System.Text.Encoding.UTF8.GetString(b);
        }
        catch
        {
            result = source;
        }
        return result;
    }

    public static bool IsValid(this string source)
    {
        return !string.IsNullOrEmpty(source);
    }

    public static bool IsMouseRightButton(this PointerEventData eventData)
    {
        // Unity's standard pointer input module reports the right mouse button with pointer id -2.
        return eventData.pointerId == -2;
    }

    public static string ToStringValue(this Vector2 source)
    {
        return Mathf.Round(source.x) + "," + Mathf.Round(source.y);
    }


    public static float ToFixed(this float source, int num)
    {
        // Rounds by formatting with an "F" pattern and parsing back. `3.14159f.ToFixed(2)` becomes
        // "3.14" and then 3.14f. A failed parse yields 0 through `ToFloat(string)`.
        var numStr = "F" + num;
        return source.ToString(numStr).ToFloat();
    }

    public static IList GetRange(this IList theList, int index, int count)
    {
        var result = new List<object>();
        // The end is clamped to the list size, so a range that runs past the end returns only the
        // items that exist, and a start at or beyond `Count` returns an empty list.
        for (int i = index, end = Mathf.Min(theList.Count, index + count); i < end; i++)
        {
            result.Add(theList[i]);
        }
        return result;
    }

    public class UnicodeConverter
    {
        public static string ToUnicode(string str)
        {
            string outStr = "";
            foreach (var c in str)
            {
                // Only characters in the range checked by `isChinese` are escaped. All other
                // characters are copied as they are.
                if (isChinese(c))
                {
                    outStr += @"\u" + ToString(c, 16);
                }
                else
                {
                    outStr += c;
                }
            }
            return outStr;
        }

        public static string ToChinese(string str)
        {
            string outStr = str;
            foreach (Match match in Regex.Matches(outStr, @"\\u[0-9a-fA-F]{4}", RegexOptions.IgnoreCase))
            {
                var zh = match.Value.Substring(@"\u".Length);
                var t = ToChar(match.Value, 16);
                var str2 = t.ToString();
                outStr = outStr.Replace(match.Value, str2);
            }
            return outStr;
        }

        public static bool isChinese(char C)
        {
            return 0x4E00 <= C && C <= 0x9FCB;
        }

        /// <summary>
        /// Produces digits most-significant first by repeated remainder and division. 19968 in
        /// radix 16 gives remainders 0, 0, 14, 4, which become "4e00". A value of 0 or below yields
        /// an empty string.
        /// </summary>
        public static string ToString(int num, int radix = 10)
        {
            string str = "";
            while (num > 0)
            {
                int i = num % radix;
                num /= radix;
                var c = ToChar(i);
                str = c + str;
            }
            return str;

        }

        /// <summary>
        /// Maps 0–9 to '0'–'9' (adding 48) and 10–35 to 'a'–'z' (adding 87). Values are reduced
        /// modulo 36 first.
        /// </summary>
        public static char ToChar(int n)
        {
            n %= 36;
            if (n < 10)
            {
                n += 48;
            }
            else
            {
                n += 87;
            }

            return (char)n;
        }

        public static int ToInt(char C)
        {
            // Reverses `ToChar(int)`: digits map to 0–9 and letters of either case map to 10 and
            // up.
            if (C > '9')
                return char.ToLower(C) - 'a' + 10;
            else
                return C - '0';
        }

        /// <summary>
        /// Accumulates digits left to right as n = n*radix + digit, so "4e00" in radix 16 gives
        /// 19968. The final cast keeps only the low 16 bits.
        /// </summary>
        public static char ToChar(string str, int radix)
        {
            int n = 0;

            foreach (var c in str)
            {
                n = n * radix + ToInt(c);
            }

            return (char)n;
        }
    }

    public static void Debug(this object source)
    {
    }
}
