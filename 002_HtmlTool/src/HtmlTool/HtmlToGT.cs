/*
 * Turns an HTML fragment into an ordered list of GTexts, with each text line followed by the
 * images that appear after it in the html. ConvertGT takes its lines from HtmlToText and finds
 * each line in the raw html by a short anchor. It then uses ConvertG to collect image sources from
 * the span that ends at the next line's anchor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace HtmlTool
{
    public class HtmlToGT
    {
        //建议只把样式的在 额外传进来
        public static List<GTexts> ConvertGT(string html,List<string> er = null)
        {
            var result = new List<GTexts>();
            if (html.IsValid()== false)
            {
                return result;
            }
            // Empty lines are dropped by the split, so a blank line between paragraphs gives no
            // entry.
            var sourceStrings = HtmlToText.Convert(html).Split(new string[] { "\n"}, StringSplitOptions.RemoveEmptyEntries);
            var strings = sourceStrings.ToList();
            var replacedStrings = sourceStrings.ToList();
            // When extra strings are given, a line is kept only if something is left after
            // removing every er string and all spaces. strings keeps the original text for finding
            // the line in the html, and replacedStrings keeps the cleaned text that is output.
            if(er != null && er.Count > 0)
            {
                strings = new List<string>();
                replacedStrings = new List<string>();
                for (int i = 0; i < sourceStrings.Length; i++)
                {
                    var s = sourceStrings[i];
                    for (int j = 0; j < er.Count; j++)
                    {
                        s = s.Replace(er[j], "");
                    }
                    s = s.Replace(" ", "");
                    if(s.IsValid() == true)
                    {
                        strings.Add(sourceStrings[i]);
                        replacedStrings.Add(s);
                    }
                   
                }
            }
            // These are all images in document order. j2 walks this list, so each image is emitted
            // at most once and in order, even when spans overlap.
            var images = ConvertG(html);
            var j2 = 0;
            for (int i =0; i < strings.Count;i++)
            {
                result.Add(new GTexts(replacedStrings[i], 36, true, false, false));
                // The anchor skips the first character and takes the next nine, so "Hello world!!"
                // gives "ello worl". Lines of 10 characters or fewer are used whole.
                var start = strings[i].Length > 10 ? strings[i].Substring(1,9) : strings[i];
                var end = i < strings.Count - 1 ? (strings[i + 1].Length > 10 ? strings[i + 1].Substring(1, 9) : strings[i + 1]) : "";
                var start2 = html.IndexOf(start);
                // The first line's span starts at the start of the html, so an image before the
                // first line is found too (it follows that line). If the anchor is not found,
                // IndexOf returns -1 and the search falls back to the start of the html.
                start2 = i > 0 && start2 > 0 ? start2 : 0;
                // The last line's span runs to the end of the html. Any other line's span ends
                // where the next line's anchor is found.
                var end2 = i < strings.Count - 1 ? html.IndexOf(end) : html.Length - 1;
                // A span that is empty or reversed is given length 0 and skipped, for example when
                // the next anchor is not found and end2 is -1.
                var j = end2 - start2 > 0  ? end2 - start2: 0;
                if(j != 0)
                {
                    var _images = ConvertG(html.Substring(start2, j));
                    for (int k = 0; k < _images.Count; k++)
                    {
                        // An image found in the span is emitted only if it is the next image not
                        // yet emitted from the full list. Any other image is ignored.
                        if (images.Count > j2 && images[j2] == _images[k])
                        {
                            result.Add(new GTexts(_images[k], 36, true, false, true));
                            j2++;
                        }
                    }
                }
            }
            return result;
        }
        public static List<string> ConvertG(string html)
        {
            var result = new List<string>();
            if (html.IsValid() == false)
            {
                return result;
            }
            string pattenImages = @"img src=\""\S+?\""";
            Regex regexImages = new Regex(pattenImages);
            MatchCollection matchImages = regexImages.Matches(html);
            for (int i = 0; i < matchImages.Count; i++)
            {
                // Strips the 9-character prefix img src=" and the closing quote, which leaves only
                // the source value. The pattern allows no whitespace inside it.
                var s = matchImages[i].Value.Substring(9, matchImages[i].Value.Length - 10);
                // GIF sources are never returned.
                if (s.Contains(".gif") == false)
                {
                    result.Add(s);
                }
            }
            return result;
        }
    }
}
