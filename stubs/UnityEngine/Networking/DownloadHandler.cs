// 替身：Unity 引擎的 DownloadHandler / DownloadHandlerBuffer / DownloadHandlerFile（非 Unity 源码，按本应用的调用写成）
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        byte[] received;

        public byte[] data => GetData();
        public string text => GetText();

        protected virtual byte[] GetData()
        {
            return received ?? new byte[0];
        }

        protected virtual string GetText()
        {
            // Always decodes as UTF-8; Unity takes the encoding from the charset in the response's
            // Content-Type header and uses UTF-8 only when none is given.
            return Encoding.UTF8.GetString(GetData());
        }

        // 主线程上由 UnityWebRequest 交来收到的内容
        internal void SetData(byte[] bytes)
        {
            received = bytes;
        }

        public virtual void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    // 内容写进文件；像 Unity 一样不能再取 data / text
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;

        public DownloadHandlerFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path), "Path cannot be null or empty");
            }
            this.path = Path.GetFullPath(path);
        }

        protected override byte[] GetData()
        {
            throw new NotSupportedException("Raw data access is not supported");
        }

        protected override string GetText()
        {
            throw new NotSupportedException("String access is not supported");
        }

        // 工作线程上调用：请求成功时写入（目录不存在就建）
        internal void Write(byte[] bytes)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(path, bytes);
        }
    }
}
