// 替身：Unity 引擎的 AudioSource、AudioClip（非 Unity 源码，按本应用的调用写成；不出声）
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Ignores length, channels, frequency and stream; Unity's clip keeps them as its
            // samples, channels and frequency.
            AudioClip clip = new AudioClip();
            clip.name = name;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;

        /// <summary>Play 之后为真，Stop 之后为假（不按片长自行结束）</summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
