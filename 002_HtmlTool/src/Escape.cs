/// <summary>
/// Converts FurnitureMode.GoodsType values into matching string keys and numeric codes for
/// arfurniture data, and formats prices with an optional currency prefix and suffix. EscStr and
/// EscInt cover the same four cases, so Style, Space, Brand and GoodsType pair with "style"/1,
/// "space"/2, "brand"/3 and "goods_type"/4. Any other value gives an empty string from EscStr and
/// -1 from EscInt.
/// </summary>
public class Escape {
    /// <summary>
    /// 转arfurniture.data数据
    /// </summary>
    /// <param name="furnitureMode"></param>
    /// <returns></returns>
    public static string EscStr(FurnitureMode.GoodsType furnitureMode) {
        string str = "";
        switch (furnitureMode) {
            case FurnitureMode.GoodsType.Style:
                str = "style";
                break;
            case FurnitureMode.GoodsType.Space:
                str = "space";
                break;
            case FurnitureMode.GoodsType.Brand:
                str = "brand";
                break;
            case FurnitureMode.GoodsType.GoodsType:
                str = "goods_type";
                break;
        }

        return str;
    }

    /// <summary>
    /// 转arfurniture.data数据
    /// </summary>
    /// <param name="furnitureMode"></param>
    /// <returns></returns>
    public static int EscInt(FurnitureMode.GoodsType furnitureMode) {
        int n = -1;
        switch (furnitureMode) {
            case FurnitureMode.GoodsType.Style:
                n = 1;
                break;
            case FurnitureMode.GoodsType.Space:
                n = 2;
                break;
            case FurnitureMode.GoodsType.Brand:
                n = 3;
                break;
            case FurnitureMode.GoodsType.GoodsType:
                n = 4;
                break;
        }

        return n;
    }



    /// <summary>
    /// Example: EscToSellPrice(12.5f) gives "¥：12.5元", and with hasY false it gives "12.5元". The
    /// number is formatted by float.ToString in the current culture.
    /// </summary>
    public static string EscToSellPrice(float n, bool hasY = true,bool hasYuan = true) {
        var str1 = "";
        var str2 = "";

        if (hasY) {
            str1 = "¥：";
        }

        if (hasYuan) {
            str2 = "元";
        }

        return str1 + n.ToString() + str2;
    }

    /// <summary>
    /// Takes an already formatted string and always adds both the prefix and the suffix.
    /// </summary>
    public static string EscToSellPrice(string n) {
        return "¥：" + n + "元";
    }
}
