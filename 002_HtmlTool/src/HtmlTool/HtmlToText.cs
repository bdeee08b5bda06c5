/*
 * Flattens HTML to newline-separated text with four regex passes in a fixed order. Script and
 * style blocks and comments are dropped first, so their content never survives. Block tags then
 * become line breaks, and the remaining tags are stripped before each line is trimmed.
 */
using System.Text.RegularExpressions;

namespace HtmlTool
{
    /// <summary>
    /// html 转纯文本：段落、换行、列表项、标题、表格行各成一行（\n 分隔），去掉其余标签；
    /// 文字（连同 &amp;nbsp; 这类实体）保持原样，好回到 html 里找位置
    /// </summary>
    public class HtmlToText
    {
        /// <summary>
        /// The backreference makes the closing tag match the opening one. The lazy match with
        /// Singleline removes each block on its own, even across lines.
        /// </summary>
        static readonly Regex scripts = new Regex(@"<(script|style)[^>]*>.*?</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex comments = new Regex(@"<!--.*?-->", RegexOptions.Singleline);
        static readonly Regex lineTags = new Regex(@"<br\s*/?>|</?(p|div|li|ul|ol|h[1-6]|tr|table|section|blockquote)(\s[^>]*)?/?>", RegexOptions.IgnoreCase);
        static readonly Regex tags = new Regex(@"<[^>]*>");

        public static string Convert(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return "";
            }
            string text = scripts.Replace(html, "");
            text = comments.Replace(text, "");
            // Trace: "<p>Hi</p><p>there</p>" becomes newline, Hi, newline, newline, there,
            // newline. Empty lines are therefore kept in the result ("", "Hi", "", "there", "").
            text = lineTags.Replace(text, "\n");
            text = tags.Replace(text, "");
            var lines = text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = lines[i].Trim();
            }
            return string.Join("\n", lines);
        }
    }
}
