/*
 * String helpers: one clears a caller's variable, and extension methods cut text between or before
 * the last occurrence of markers. Str gives the uppercase pinyin initial of a leading character
 * from its GB2312 code, and maps that initial to an index from 0 to 26.
 */
using System.Text;

/// <summary>
/// 字符串工具与截取扩展
/// </summary>
public static class StringTool
{
    /// <summary>
    /// 用完的字符串置空
    /// </summary>
    public static void ClearString(ref string str)
    {
        // Because of ref, this clears the caller's own variable, not only a local copy.
        str = null;
    }

    /// <summary>
    /// 截取最后一个 from 之后、其后最后一个 to 之前的部分：".../a/abc.jpg".CutoutStr("/", ".") → abc。
    /// 找不到 from 从头开始，找不到 to 截到结尾
    /// </summary>
    public static string CutoutStr(this string str, string from, string to)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        int start = str.LastIndexOf(from);
        // Start moves past the marker itself, or stays at 0 when the marker is absent.
        start = start < 0 ? 0 : start + from.Length;
        int end = str.LastIndexOf(to);
        // If the last 'to' comes before the start, as in "a.b/c" with "/" and ".", the cut runs to
        // the end and gives "c".
        if (end < start)
        {
            end = str.Length;
        }
        return str.Substring(start, end - start);
    }

    /// <summary>
    /// 截取最后一个 mark 之前的部分："abc.jpg".CutoutStr_Last(".") → abc；找不到时原样返回
    /// </summary>
    public static string CutoutStr_Last(this string str, string mark)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        int i = str.LastIndexOf(mark);
        // Example: "a.b.jpg" gives "a.b", since only the last mark counts.
        return i < 0 ? str : str.Substring(0, i);
    }
}

/// <summary>
/// 汉字拼音首字母（按 GB2312 一级汉字的拼音区间）
/// </summary>
public static class Str
{
    //各首字母在 GB2312 中的起始区位码，与 letters 一一对应
    static readonly int[] areaCode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
    const string letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

    /// <summary>
    /// 第一个字的拼音首字母（大写）；英文字母原样大写；其他字符为 #
    /// </summary>
    public static string GetCharSpellCode(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return "#";
        }
        char c = str[0];
        // ASCII characters never go through the table.
        if (c < 128)
        {
            return char.IsLetter(c) ? char.ToUpper(c).ToString() : "#";
        }
        byte[] bytes = Encoding.GetEncoding("GB2312").GetBytes(c.ToString());
        // Anything encoded to fewer than two bytes ends as #.
        if (bytes.Length < 2)
        {
            return "#";
        }
        // The two bytes form one number, high byte first, which is then compared with the table.
        int code = bytes[0] * 256 + bytes[1];
        for (int i = 0; i < letters.Length; i++)
        {
            // Letter i covers codes from areaCode[i] up to but not including areaCode[i + 1]. The
            // table has one more bound than letters, so i + 1 stays in range, and codes outside
            // every interval give #.
            if (code >= areaCode[i] && code < areaCode[i + 1])
            {
                return letters[i].ToString();
            }
        }
        return "#";
    }

    /// <summary>
    /// 首字母转序号：A→0 … Z→25，其他为 26
    /// </summary>
    public static int StrToInt(string str)
    {
        if (string.IsNullOrEmpty(str) || str[0] < 'A' || str[0] > 'Z')
        {
            return 26;
        }
        // Example: "C" gives 2; lowercase letters or # give 26, since only A–Z pass.
        return str[0] - 'A';
    }
}
