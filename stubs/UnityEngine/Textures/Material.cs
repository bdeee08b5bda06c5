// 替身：Unity 引擎的 Material 与 Shader（非 Unity 源码，按本应用的调用写成）
// 只存值，不渲染。
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        // 没有着色器文件，任何名字都当作存在
        public static Shader Find(string name)
        {
            // Unity returns null for a shader name it cannot find.
            if (!found.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                found[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        const string MainTex = "_MainTex";

        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Shader shader { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>
        /// Read-only here and keyed only on "_MainTex"; Unity's property can also be set and
        /// follows the shader's main-texture property.
        /// </summary>
        public Texture mainTexture => textures.TryGetValue(MainTex, out Texture t) ? t : null;

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            scales[name] = value;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }
}
