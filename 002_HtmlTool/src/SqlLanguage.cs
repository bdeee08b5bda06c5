using UnityEngine;
using UnityEngine.Networking;
using System.Linq;

public class SqlLanguage : SqliteOPBase
{
    public SqlLanguage(string path) : base(true)
    {

    }
    /// <summary>
    /// 通过汉字返回多语言
    /// </summary>
    /// <param name="needvalue">需要转换的值</param>
    /// <param name="type">0为汉字，1为英文</param>
    /// <returns>返回string类型需要转换的字段</returns>
    public string GetNameByChineseSQL(string needvalue, LangEnum type = LangEnum.Chinese)
    {
        if (type==LangEnum.Chinese)
        {
            return needvalue;
        }
        else if (type==LangEnum.English)
        {
            // English lookup takes the first row whose Chinense column equals needvalue; with no
            // matching row the original Chinese text is returned.
            return _connection.Table<Language>().Where(Str => Str.Chinense==needvalue).FirstOrDefault()?.English ?? needvalue;
        }
        else
        {
            // Any language other than English falls back to the original Chinese text.
            return needvalue;
        }
    }

    class Language
    {
        public int Id { get; set; }

        public string Chinense { get; set; }
        public string English { get; set; }
    }
}
