/*
 * Loads the "ColorConfig" text asset from Resources once, parses it with Json.NET into a map from
 * skin type to colour theme, and serves it through a lazily created singleton. ChangeColor falls
 * back to AppConst.DefaltSkin for unknown types and returns null only when parsing produced no
 * map.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinMode
{
    /// <summary>
    /// 颜色贴图配置表
    /// </summary>
    public Dictionary<SkinType, SkinData> Skin;
    public SkinMode() {
        Skin = new Dictionary<SkinType, SkinData>();
    }

}

public class SkinManger 
{

    SkinMode Skinmode;

    public static SkinManger Instance
    {
        get
        {
            if (skinmanger == null)
            {
                skinmanger = new SkinManger();
            }
            return skinmanger;
        }
    }
    private SkinManger() {
        // If the asset is missing, data is null and the constructor throws, leaving the singleton
        // unset so the next access tries again.
        TextAsset data= Resources.Load<TextAsset>("ColorConfig");
        Skinmode =  Newtonsoft.Json.JsonConvert.DeserializeObject<SkinMode>(data.ToString());
    }
    static SkinManger skinmanger;

    


    public SkinData ChangeColor(SkinType type)
    {
        if (Skinmode != null)
        {
            if (Skinmode.Skin.ContainsKey(type))
            {
                return Skinmode.Skin[type];
            }
            else
            {
                // The fallback key must also be present in the config, or this indexer throws
                // KeyNotFoundException.
                return Skinmode.Skin[AppConst.DefaltSkin];
            }
        }
        else
        {
            return null;
        }
    }
  
}
