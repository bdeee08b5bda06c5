/*
 * Builds a one-unit square mesh in the XZ plane and wraps it in a new GameObject named and tagged
 * "cutPave", with a fitted box collider, a "Custom/RotateUVs" material and the "CutRoot" object as
 * parent; each constructed Quad adds one such object to the scene.
 */
using UnityEngine;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;
/// <summary>
/// 切割兰区域
/// </summary>
public class Quad
{
    public Quad()
    {
        CreateQuad();
    }
    float m_width = 1f;
    float m_length = 1f;
    GameObject mQuadGameobj;
    public GameObject QuadGameobj { get => mQuadGameobj; set => mQuadGameobj = value; }
    public Material CurrentMaterial { get => mQuadGameobj.GetComponent<MeshRenderer>().material;  }

    public void CreateQuad()
    {
        Vector3[] vertices = new Vector3[4];

        Vector3[] normals = new Vector3[4];

        Vector2[] uv = new Vector2[4];
        // Corners run clockwise seen from above, which Unity treats as the front face, so the quad
        // shows from +Y, matching the up normals.
        vertices[0] = new Vector3(0, 0, 0);
        uv[0] = new Vector2(0, 0);
        normals[0] = Vector3.up;

        vertices[1] = new Vector3(0, 0, m_length);
        uv[1] = new Vector2(0, 1);
        normals[1] = Vector3.up;

        vertices[2] = new Vector3(m_width, 0, m_length);
        uv[2] = new Vector2(1, 1);
        normals[2] = Vector3.up;

        vertices[3] = new Vector3(m_width, 0, 0);
        uv[3] = new Vector2(1, 0);
        normals[3] = Vector3.up;

        int[] triangles = new int[6];

        triangles[0] = 0;

        triangles[1] = 1;

        triangles[2] = 2;

        triangles[3] = 0;

        triangles[4] = 2;

        triangles[5] = 3;

        Mesh mesh = new Mesh();

        mesh.vertices = vertices;

        mesh.normals = normals;

        mesh.uv = uv;

        mesh.triangles = triangles;

        mesh.RecalculateBounds();

        QuadGameobj = new GameObject("cutPave");
        QuadGameobj.tag = "cutPave";
        MeshFilter mf = QuadGameobj.AddComponent<MeshFilter>();

        // The collider is added before the mesh is assigned, so it is fitted to the quad's bounds
        // afterwards.
        BoxCollider boxCollider= QuadGameobj.AddComponent<BoxCollider>();

        if (mf != null)

        {

            mf.mesh = mesh;

        }
        // The bounds are center (0.5, 0, 0.5) and size (1, 0, 1), so the collider has no thickness
        // in Y.
        boxCollider.center = mesh.bounds.center;
        boxCollider.size = mesh.bounds.size;

        MeshRenderer m_Renderer = QuadGameobj.AddComponent<MeshRenderer>();

        Shader shader = Shader.Find("Custom/RotateUVs");

        m_Renderer.material = new Material(shader);

        // A scene object named "CutRoot" must exist; otherwise GameObject.Find returns null and
        // this line throws.
        QuadGameobj.transform.SetParent(GameObject.Find("CutRoot").transform);
    }
}
