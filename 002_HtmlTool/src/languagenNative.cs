/*
 * Holds the deserialized language table: a list of entries, each with a language type, a default
 * text and an English text. The constructor starts the list empty.
 */
using System.Collections.Generic;


//用于切换语言使用的
//字符串在程序语言包里面找替换的，然后生成新的内部语言包
/// <summary>
/// 没有什么意义，纯粹用来显示的
/// 剧情大多数暂定,出语言包用
/// </summary>
public class languagenNative
{
    public List<Data> ItemDates;
    public languagenNative()
    {
        ItemDates = new List<Data>();
    }
    public struct Data
    {
        public LangEnum type;
        public string defaultvale;
        public string englishvale;
        public Data(LangEnum _type, string defalutvale,string englisva)
        {
            type = _type;
            defaultvale = defalutvale;
            englishvale = englisva;
        }
    }
}
