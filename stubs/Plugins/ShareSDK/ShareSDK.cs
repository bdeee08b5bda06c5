// 替身：ShareSDK Unity 插件（cn.sharesdk.unity3d）中 DevInfoSet 与分享接口（非插件源码，按本应用的调用写成）
// 没有真的分享平台：ShareContent 把分享内容写进日志（"[ShareSDK] share ..."），图片路径给了却不存在时算失败，
// 下一帧用 shareHandler 回报结果。ShowPlatformList 当作用户选了列表里的第一个平台。
using System.Collections;
using System.IO;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    /// <summary>
    /// 各分享平台的开发者配置（由应用从远端设置的 JSON 反序列化而来；替身不读其中字段）。
    /// </summary>
    public class DevInfoSet
    {
    }

    public enum PlatformType
    {
        WeChat,
        WeChatMoments,
    }

    public enum ContentType
    {
        Image,
        Webpage,
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel,
    }

    public class ShareContent
    {
        internal string title, text, imagePath, url;
        internal ContentType type = ContentType.Webpage;

        public void SetTitle(string title) { this.title = title; }

        public void SetText(string text) { this.text = text; }

        public void SetImagePath(string imagePath) { this.imagePath = imagePath; }

        public void SetUrl(string url) { this.url = url; }

        public void SetShareType(ContentType type) { this.type = type; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public DevInfoSet devInfo;

        public EventHandler shareHandler;

        int reqID;

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            int id = ++reqID;
            Debug.Log($"[ShareSDK] share to {platform} ({content.type}): {content.title} | {content.text} | {content.url} | {content.imagePath}");
            var data = new Hashtable();
            var state = ResponseState.Success;
            if (!string.IsNullOrEmpty(content.imagePath) && !File.Exists(content.imagePath))
            {
                state = ResponseState.Fail;
                data["error_msg"] = "image not found: " + content.imagePath;
            }
            EngineLoop.Post(() => shareHandler?.Invoke(id, state, platform, data));
            return id;
        }

        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            var platform = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.WeChat;
            return ShareContent(platform, content);
        }
    }
}
