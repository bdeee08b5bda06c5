/*
 * Holds the layer names and numeric key bases shared across the scene, and in Awake turns the
 * layer names into layer indices and single-bit masks for raycast filtering. Awake fills all the
 * public layer fields, so code that reads them before this component has awoken sees zeros.
 * NameToLayerMask does the name-to-bit conversion and is public, so callers can build masks for
 * other layers the same way.
 */
using UnityEngine;
using System.Security.Cryptography;
using DG.Tweening;

/// <summary>
/// 默认层为3d物体层 2d物体层 主要用于ray射线检测
/// </summary>
public class PublicManager : SingletonMonoBehaviour<PublicManager>
{
    /// <summary>
    /// The bases in the 20000s and 30000s are 1000 apart, so ranges that start at neighbouring
    /// bases meet after 1000 entries.
    /// </summary>
    public const int WALL_FLOOR_MATERIAL = 32000;//墙面地面材质
    public const int BASEBOARD_MATERIAL = 31000; //踢脚线材质
    public const int MATERIAL = 30000; //材质主贴图
    public const int BUMP_TEX_START_IN_DIC = 10000;//bump贴图的key起始索引
    public const int BASEBOARD_START_IN_DIC = 20000;//踢脚线key起始索引
    public const int BASEBOARD_BUMP_START_IN_IDC = 21000;//踢脚线bump的key起始索引
    public const int WALL_FLOOR_LINE_IN_DIC = 22000;//拼砖墙地面的key起始索引
    public const int WALL_FLOOR_LINE_BUMP_START_IN_IDC = 23000;//拼砖墙地面的bump的key起始索引

    public const string LAYER_NAME_WALL_3D = "3DObject_Wall";
    public const string LAYER_NAME_OBJECT_3D_FURNITURE = "3DObject_Furniture";
    public const string LAYER_NAME_GROUND = "Ground";
    public const string LAYER_NAME_FLOOR_2D_OBJECT = "2DObject_Floor";
    public const string LAYER_NAME_FLOOR_3D_OBJECT = "3DObject_Floor";
    public const string LAYER_NAME_BASEBOARD = "Baseboard";
    public const string LAYER_NAME_WALL_FLOOR = "WallFloor";
    public const string LAYER_NAME_AR_RAY_PLANE = "AR_RayPlane";
    public const string LAYER_NAME_ROOF = "3DObject_roof2";
    public const string LAYER_NAME_ResourceAnimation = "ResourceAnimation";
    public const string LAYER_NAME_UI = "UI";
    

    //物体名字
    public const string QIANG_BIAN_XIAN = "墙边线";
    public const string PIN_ZHUAN_TOOLS = "拼砖工具";

    [HideInInspector]
    /// <summary>
    /// Layer_UI
    /// </summary>
    public int Layer_UI;
    [HideInInspector]
    /// <summary>
    /// 层级3d物品
    /// </summary>
    public int Layer_Wall3d;

    /// <summary>
    /// 层级 物品
    /// </summary>
    [HideInInspector]
    public int Layer_floor3d;

    /// <summary>
    /// 踢脚线
    /// </summary>
    [HideInInspector]
    public int Layer_baseboard;

    [HideInInspector]
    /// <summary>
    /// 家具
    /// </summary>
    public int Layer_furniture;
    [HideInInspector]
    public LayerMask layerMaskFurniture;
    [HideInInspector]
    public LayerMask layerMaskGround;
    [HideInInspector]
    public LayerMask layerMaskFloor2d;
    [HideInInspector]
    public LayerMask layerMaskFloor3d;
    [HideInInspector]
    public LayerMask layerMaskWall3d;
    [HideInInspector]
    public LayerMask layerMaskBaseboard;
    [HideInInspector]
    public LayerMask layerMaskWallFloor;
    [HideInInspector]
    public LayerMask layerMaskResourceAnimation;
    [HideInInspector]
    /// <summary>
    /// 用于方向箭头判断的屋顶上的平面
    /// </summary>
    public int Layer_Roof;

    [HideInInspector]
    /// <summary>
    /// Ar射线检测 平面层
    /// </summary>
    public LayerMask layerMaskAR_RayPalne;

    public void Awake()
    {
        // NameToLayer gives the layer index, or -1 when the name is not defined in the project
        // settings, and that -1 is stored as-is in these int fields.
        Layer_Wall3d = LayerMask.NameToLayer(LAYER_NAME_WALL_3D);
        Layer_floor3d = LayerMask.NameToLayer(LAYER_NAME_FLOOR_3D_OBJECT);
        Layer_baseboard = LayerMask.NameToLayer(LAYER_NAME_BASEBOARD);
        // Unlike the other Layer_ fields, this one receives the bitmask from NameToLayerMask
        // converted to int, not the layer index: for layer 9 it holds 512 rather than 9.
        Layer_Roof = NameToLayerMask(LAYER_NAME_ROOF);
        Layer_furniture = LayerMask.NameToLayer(LAYER_NAME_OBJECT_3D_FURNITURE);

        // Each mask has at most one bit set and can be passed as a raycast layerMask; an undefined
        // layer name gives an empty mask that matches nothing.
        layerMaskFurniture = NameToLayerMask(LAYER_NAME_OBJECT_3D_FURNITURE);
        layerMaskGround = NameToLayerMask(LAYER_NAME_GROUND);
        layerMaskFloor2d = NameToLayerMask(LAYER_NAME_FLOOR_2D_OBJECT);
        layerMaskFloor3d = NameToLayerMask(LAYER_NAME_FLOOR_3D_OBJECT);
        layerMaskWall3d = NameToLayerMask(LAYER_NAME_WALL_3D);
        layerMaskBaseboard = NameToLayerMask(LAYER_NAME_BASEBOARD);
        layerMaskWallFloor = NameToLayerMask(LAYER_NAME_WALL_FLOOR);
        layerMaskAR_RayPalne = NameToLayerMask(LAYER_NAME_AR_RAY_PLANE);
        layerMaskResourceAnimation = NameToLayerMask(LAYER_NAME_ResourceAnimation);
        Layer_UI = UnityEngine.LayerMask.NameToLayer(LAYER_NAME_UI);
    }

    public LayerMask NameToLayerMask(string layerName)
    {
        var v = 0;
        // The result is an int bit field: for a layer at index 8 it shifts 1 left by 8 to give
        // 256.
        var l = LayerMask.NameToLayer(layerName);
        // The test l > 0 turns both an unknown name (-1) and layer 0 into an empty mask, so the
        // Default layer can never be produced here.
        if (l > 0)
            v |= 1 << l;
        return v;
    }
}
