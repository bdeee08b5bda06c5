/*
 * Holds user state in static fields that every caller shares: a token, a community number, a
 * UserMode profile and a UserBasciLoginData login record. It also keeps a PlayerMemoryInfo record
 * in Unity PlayerPrefs as JSON. The four-argument SetDefaultLoginData creates the login record.
 * The two-argument overload only edits that existing record, so it must run after the
 * four-argument one. PlayerMemory's getter parses a fresh object on each read.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
public class UserBasciLoginData
{
    public string head = "";
    public string account = "";
    public string nichname = "";
    public string level = "";

    /// <summary>
    /// Parameters come in the order head, account, nickname, level, and the four-argument
    /// SetDefaultLoginData reorders its own arguments to match.
    /// </summary>
    public UserBasciLoginData(string head,string accoutn, string nichname, string level)
    {
        this.head = head;
        this.account = accoutn;
        this.nichname = nichname;
        this.level = level;
    }
}
/// <summary>
/// 用户数据管理中心
/// </summary>
public static class UserDataMgr
{
    public static string Token = "";
    public static int Community = 1;
    private static UserMode mPlayerMode;
    public static UserMode usermode 
    {
        get { return mPlayerMode; }
        set { mPlayerMode = value; }
    }

    private static UserBasciLoginData _basiclogindata;
    public static UserBasciLoginData Basiclogindata
    {
        get { return _basiclogindata; }
        set { _basiclogindata = value; }
    }


 
    /// <summary>
    ///设置默认登录数据
    /// </summary>
    public static void SetDefaultLoginData(string account,string nickname,string level,string head)
    {
        Basiclogindata = new UserBasciLoginData(head,account,nickname,level);
    }
    /// <summary>
    /// 游戏端设置信息
    /// </summary>
    public static void SetDefaultLoginData(string nickname,string head)
    {
        // Throws NullReferenceException if the four-argument overload has not created
        // Basiclogindata yet.
        Basiclogindata.head = head;
        Basiclogindata.nichname = nickname;
    }
    
    /// <summary>
    /// 玩家记忆存储数据
    /// </summary>
    public static PlayerMemoryInfo PlayerMemory
    {
        get
        {
            var str = PlayerPrefs.GetString("PlayerMemoryInfo");
            // A missing or empty key yields a new object with field defaults, such as
            // IsFirstOpenApp and IsFirstLogin both true.
            if (string.IsNullOrEmpty(str))
            {
                return new PlayerMemoryInfo();
            }
            // Each read returns a new instance, so a line like PlayerMemory.account = "x" changes
            // a discarded copy; the caller must change a copy and assign it back through the
            // setter.
            return JsonConvert.DeserializeObject<PlayerMemoryInfo>(str);
        }

        set
        {
            // Writes the whole object, except the password, as one JSON string under the same key
            // the getter reads.
            PlayerPrefs.SetString("PlayerMemoryInfo",JsonConvert.SerializeObject(value));
        }
    }
}



//玩家记忆存储数据
public class PlayerMemoryInfo
{
    public bool IsFirstOpenApp=true;//第一次打开软件
    public bool IsFirstLogin=true;//第一次登录
    public string account = "";//账号
    /// <summary>
    /// Because of JsonIgnore, password is not written to the saved JSON, and any object read back
    /// through PlayerMemory has password as an empty string.
    /// </summary>
    [JsonIgnore]
    public string password = "";//密码，不存入偏好
    public int accountType = 1;//登录方式1密码2验证码,
    
    public int appVersion;//版本号
    public long lastUpdateVersionTime;//最后一次更新软件的时间
    public int lastGoodsTableVersion = 0; //最后的商品表版本号
    public int lastCategoryTableVersion = 0; //最后的类别表版本号
    
    public int accountId;
    public string nickname = "";
    public bool sex;
    public string headpic = "";
    public int companyId;
    
    //用户设置
    public string style = "北欧风格";//风格
    public string color = "莫兰迪色系";//颜色
    public bool MesPush = true;//是否开启消息推送
    public bool IsFirstLoadSql = true;//第一次加载数据库
    public bool HomeModelLoad;//首页的模型是否加载
    public bool IsFirstSelectLike = true;//是否是第一次选择的
    public bool IsFirstUseAR = true;//是否是第一次使用AR
    public string searchs = ""; //设置的搜索数据，每次更新

    public string ShareSdkSet = "";
    public string APPSet = "";
    
    
}

public class UserMode
{
    public string nickName;
    public string head;
    public string realName;
    public string cardNo;
    public string mobile;
    public string email;
    public string label;

    public void GetHeadSprite(Action<byte[]> action)
    {

    }
}
