// 替身：Unity 引擎的 Sprite（非 Unity 源码，按本应用的调用写成）
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is ignored; Unity stores it on the sprite.
            return new Sprite { texture = texture, rect = rect };
        }
    }
}
