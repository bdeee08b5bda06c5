/// <summary>
/// AR 中拖动物体时的操作：移动 / 旋转 / 不操作
/// </summary>
public enum ARState
{
    move,
    rotate,
    none,
}

/// <summary>
/// 风格：数值即 model_category 的分类 id（EnumData 直接拿来查表）
/// </summary>
public enum GoodsStyle
{
    JianYue = 20,     //简约
    TianYuan = 21,    //田园
    XianDai = 22,     //现代
    OuShi = 25,       //欧式
    RiShi = 26,       //日式
    DiZhongHai = 27,  //地中海
    MeiShi = 28,      //美式
    BeiOu = 29,       //北欧
}

/// <summary>
/// 空间：数值即 model_category 的分类 id（客厅 3、餐厅 4、书房 338、卧室 11 同 SqlMgr.GetGoodsBySelect_Space）
/// </summary>
public enum GoodsSpace
{
    KeTing = 3,         //客厅
    CanTing = 4,        //餐厅
    ChuFang = 5,        //厨房
    CiWo = 12,          //次卧
    ErTongFang = 15,    //儿童房
    MenTing = 6,        //门厅
    ShuFang = 338,      //书房
    WeiShengJian = 7,   //卫生间
    YiMaoJian = 16,     //衣帽间
    ZhuWo = 11,         //主卧
}

/// <summary>
/// 样板间筛选条件
/// </summary>
public enum SampleType
{
    Style,
    Space,
}

/// <summary>
/// 网络：lan、wan 用正式地址，ipv6、test 各用自己的地址
/// </summary>
public enum NetType
{
    lan,
    wan,
    ipv6,
    test,
}

/// <summary>
/// 语言
/// </summary>
public enum LangEnum
{
    Chinese,
    English,
}

/// <summary>
/// 皮肤：名字即 ColorConfig 配置表里的键
/// </summary>
public enum SkinType
{
    DefalutType,
}

/// <summary>
/// 版本检查状态：checking 检查中，checkEnd 检查完（可以进首页）
/// </summary>
public enum VersionCheckST
{
    checking,
    checkEnd,
}

/// <summary>
/// 计时方式：Defalut、Single 到点回调一次；Repeat 到点回调后接着计下一轮
/// </summary>
public enum TimeCoutMode
{
    Defalut,
    Single,
    Repeat,
}
