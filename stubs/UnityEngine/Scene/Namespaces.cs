// 替身：Unity 的 Video、SceneManagement、Assertions 命名空间（非 Unity 源码）。
// 本应用只 using 这几个命名空间而不用其中的成员，这里各放一个同名的空类型让 using 成立。
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
