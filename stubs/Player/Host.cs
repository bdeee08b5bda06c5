// 宿主：代替 Unity 播放器做它那一份事——准备路径与 StreamingAssets，建出带 X_Main 的场景物体，
// 并把“触屏”操作（点击、输入、按键）交给应用；dump 打印激活的界面树及其文字。测试也用它。
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    // 随包的 StreamingAssets：hot.dll 原样放着；bundle_list.txt 由 bundle_list.json 按应用自己的格式写出（打包时的一步）
    public static void Prepare()
    {
        string shipped = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_STUB_STREAMING")))
        {
            Environment.SetEnvironmentVariable("UNITY_STUB_STREAMING", shipped);
        }
        string json = Path.Combine(shipped, "bundle_list.json");
        if (File.Exists(json))
        {
            var list = JsonConvert.DeserializeObject<BundleUpdateJson>(File.ReadAllText(json));
            BundleSys.WriteTextFile(Path.Combine(shipped, BundleUpdate.VERSION_FILE), JsonConvert.SerializeObject(list), true);
        }
    }

    // 场景里唯一的物体：X_Main
    public static GameObject Boot()
    {
        var go = new GameObject("X_Main");
        go.AddComponent<X_Main>();
        return go;
    }

    // 按路径（GameObject.Find）或按显示的文字找到激活的物体
    public static GameObject Find(string target)
    {
        var go = GameObject.Find(target);
        if (go != null)
        {
            return go;
        }
        foreach (var root in EngineLoop.SceneRoots())
        {
            var text = root.GetComponentsInChildren<Text>().FirstOrDefault(t => t.text == target);
            if (text != null)
            {
                return text.gameObject;
            }
        }
        return null;
    }

    public static bool Click(string target)
    {
        var go = Find(target);
        if (go == null)
        {
            Debug.LogWarning("click: no active object " + target);
            return false;
        }
        var data = new PointerEventData(EventSystem.current) { pointerId = -1 };
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerExitHandler);
        return true;
    }

    public static bool Type(string target, string text)
    {
        var input = Find(target)?.GetComponentInParent<InputField>();
        if (input == null)
        {
            Debug.LogWarning("type: no input field " + target);
            return false;
        }
        input.text = text;
        input.onEndEdit.Invoke(text);
        return true;
    }

    // 安卓返回键：显示着的网页视图先接住（能后退就后退，否则问要不要关），没有才交给应用（Escape）
    public static void Back()
    {
        var web = EngineLoop.SceneRoots().SelectMany(r => r.GetComponentsInChildren<UniWebView>()).FirstOrDefault(w => w.Shown);
        if (web == null)
        {
            Input.PressKey(KeyCode.Escape);
        }
        else if (web.CanGoBack)
        {
            web.GoBack();
        }
        else
        {
            web.RequestClose();
        }
    }

    public static string Dump()
    {
        var sb = new StringBuilder();
        foreach (var root in EngineLoop.SceneRoots())
        {
            if (root.activeSelf)
            {
                Dump(root.transform, 0, sb);
            }
        }
        return sb.ToString();
    }

    static void Dump(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.name);
        var text = t.GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            sb.Append(" “").Append(text.text.Replace("\n", "⏎")).Append('”');
        }
        var toggle = t.GetComponent<Toggle>();
        if (toggle != null)
        {
            sb.Append(toggle.isOn ? " [x]" : " [ ]");
        }
        var web = t.GetComponent<UniWebView>();
        if (web != null)
        {
            // 网页视图盖在界面上：显示时给出页面标题与地址
            sb.Append(web.Shown ? " [web “" + web.Title + "” " + web.Url + "]" : " [web hidden]");
        }
        sb.AppendLine();
        foreach (Transform c in t)
        {
            if (c.gameObject.activeSelf)
            {
                Dump(c, depth + 1, sb);
            }
        }
    }
}
