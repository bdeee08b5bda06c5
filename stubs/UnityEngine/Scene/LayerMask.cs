// 替身：Unity 引擎的 LayerMask（非 Unity 源码，按本应用的调用写成；层名表是本替身定的）
using System;

namespace UnityEngine
{
    /// <summary>
    /// Layer names come from the fixed table below in this stub, whereas Unity reads them from the
    /// project's tag and layer settings.
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        /// <summary>层号即下标；空串为未定义。0-7 为 Unity 内置层，8 起为本应用用到的层名</summary>
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "3DObject_Wall", "3DObject_Furniture", "Ground", "2DObject_Floor", "3DObject_Floor",
            "Baseboard", "WallFloor", "AR_RayPlane", "3DObject_roof2", "ResourceAnimation",
        };

        [SerializeField]
        int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        /// <summary>未知名字返回 -1</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            return Array.IndexOf(s_Names, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                    mask |= 1 << l;
            }
            return mask;
        }
    }
}
