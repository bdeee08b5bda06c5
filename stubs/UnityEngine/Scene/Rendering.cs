// 替身：Unity 引擎的 Renderer、MeshRenderer、MeshFilter、Mesh、TextMesh、QualitySettings（非 Unity 源码，按本应用的调用写成；不画像素）
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;

        /// <summary>同物体 MeshFilter 的网格包围盒换到世界；没有网格时是位置上的一个点</summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                if (mf == null || mf.mesh == null)
                    return new Bounds(transform.position, Vector3.zero);
                Bounds b = mf.mesh.bounds;
                return SceneMath.WorldBounds(transform, b.center, b.size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        public Vector3[] normals;
        public Vector2[] uv;
        public int[] triangles;
        public Bounds bounds;

        /// <summary>设顶点时同 Unity 一样重算包围盒</summary>
        public Vector3[] vertices
        {
            get { return m_Vertices; }
            set
            {
                m_Vertices = value ?? new Vector3[0];
                RecalculateBounds();
            }
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices)
                b.Encapsulate(v);
            bounds = b;
        }
    }

    /// <summary>3D 文字（测距标尺上的数字）</summary>
    public class TextMesh : Component
    {
        public string text;
    }

    public static class QualitySettings
    {
        public static int antiAliasing = 2;
    }
}
