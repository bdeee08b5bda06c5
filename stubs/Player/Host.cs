// 宿主：代替 Unity 播放器做它那一份事——准备路径与 StreamingAssets，建出带 X_Main 的场景物体，
// 并把“触屏”操作（点击、拖动、输入、按键）交给应用；dump 打印激活的界面树及其文字。测试也用它。
using System;
using System.Collections;
using System.Collections.Generic;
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

    // 按路径（GameObject.Find）或按显示的文字找到激活的物体；写作 目标#n 时取场景里依次排列的第 n 个（从 1 起）
    public static GameObject Find(string target)
    {
        int mark = target.LastIndexOf('#');
        if (mark > 0 && int.TryParse(target.Substring(mark + 1), out int n) && n > 0)
        {
            return FindAll(target.Substring(0, mark)).Skip(n - 1).FirstOrDefault();
        }
        return GameObject.Find(target) ?? FindAll(target).FirstOrDefault();
    }

    // 场景顺序（先序）里全部激活的匹配物体：先按路径，再按文字
    static IEnumerable<GameObject> FindAll(string target)
    {
        string[] path = target.TrimStart('/').Split('/');
        var all = EngineLoop.SceneRoots().SelectMany(r => r.GetComponentsInChildren<Transform>()).ToList();
        return all.Where(t => OnPath(t, path, target.StartsWith("/")))
            .Concat(all.Where(t => t.GetComponent<Text>()?.text == target))
            .Select(t => t.gameObject).Distinct();
    }

    // t 与其上几层的名字依次是 path 的各段（rooted 时最上一段是根）
    static bool OnPath(Transform t, string[] path, bool rooted)
    {
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.name != path[i])
            {
                return false;
            }
        }
        return !rooted || t == null;
    }

    public static bool Click(string target)
    {
        var go = Find(target);
        if (go == null)
        {
            Debug.LogWarning("click: no active object " + target);
            return false;
        }
        Click(go);
        return true;
    }

    // 点一下：进入、按下、抬起、点击、离开，沿物体的层级向上发
    public static void Click(GameObject go)
    {
        // Unlike a Unity player, no raycast picks the receiver. The events go straight to the
        // found object and up its parents, even when another object covers it.
        var data = new PointerEventData(EventSystem.current) { pointerId = -1 };
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerExitHandler);
    }

    // 拖动的帧数：手指按下后每帧移动一份
    public const int DragFrames = 30;

    // 手指在目标上按下，分 DragFrames 帧移动 (dx, dy) 屏幕像素后抬起；每走一步调用者跑一帧。
    // 事件像 Unity 一样沿目标的层级向上发：进入、按下、开始拖动、每步拖动、结束拖动、抬起、离开；
    // 手指按着时 Input.touches 有一个触摸，mousePosition 跟着手指，鼠标左键按下
    public static IEnumerator Drag(string target, Vector2 move)
    {
        var go = Find(target);
        if (go == null)
        {
            Debug.LogWarning("drag: no active object " + target);
            yield break;
        }
        // 处理者在按下时定下：目标在拖动中被回收也照样收到
        var press = ExecuteEvents.GetEventHandler<IPointerDownHandler>(go);
        var dragger = ExecuteEvents.GetEventHandler<IDragHandler>(go);
        var data = new PointerEventData(EventSystem.current) { pointerId = -1, position = ScreenPoint(go) };
        Finger(data, TouchPhase.Began);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.Execute(press, data, ExecuteEvents.pointerDownHandler);
        yield return null;
        Vector2 start = data.position;
        for (int i = 1; i <= DragFrames; i++)
        {
            Vector2 pos = start + move * i / DragFrames;
            data.delta = pos - data.position;
            data.position = pos;
            Finger(data, TouchPhase.Moved);
            if (i == 1)
            {
                // Unity's EventSystem sends beginDrag only after the pointer has moved past
                // EventSystem.pixelDragThreshold. Here it fires on the first step, whatever the
                // distance.
                ExecuteEvents.Execute(dragger, data, ExecuteEvents.beginDragHandler);
            }
            ExecuteEvents.Execute(dragger, data, ExecuteEvents.dragHandler);
            yield return null;
        }
        ExecuteEvents.Execute(dragger, data, ExecuteEvents.endDragHandler);
        ExecuteEvents.Execute(press, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerExitHandler);
        Input.touches = new Touch[0];
        Input.SetMouseButton(0, false);
    }

    static void Finger(PointerEventData data, TouchPhase phase)
    {
        // Unity's Input.touches and Input.mousePosition are read-only, and Unity has no
        // SetMouseButton or PressKey. The Input used here accepts them, which is how the simulated
        // finger reaches code that reads Input.
        Input.touches = new[] { new Touch { position = data.position, deltaPosition = data.delta, phase = phase } };
        Input.mousePosition = data.position;
        Input.SetMouseButton(0, true);
    }

    // 物体在屏幕上的位置（像素，左下为原点）：界面物体取矩形中心，场景物体按主相机投影
    static Vector2 ScreenPoint(GameObject go)
    {
        var rt = go.transform as RectTransform;
        var canvas = go.GetComponentsInParent<Canvas>().LastOrDefault();
        if (rt != null && canvas != null)
        {
            var root = (RectTransform)canvas.transform;
            Vector3 p = root.InverseTransformPoint(rt.TransformPoint(rt.rect.center));
            return new Vector2(p.x - root.rect.xMin, p.y - root.rect.yMin);
        }
        var cam = Camera.main;
        if (cam == null)
        {
            return new Vector2(Screen.width / 2f, Screen.height / 2f);
        }
        Vector3 local = Quaternion.Inverse(cam.transform.rotation) * (go.transform.position - cam.transform.position);
        float tan = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float aspect = (float)Screen.width / Screen.height;
        return new Vector2((local.x / (local.z * tan * aspect) + 1f) * Screen.width / 2f, (local.y / (local.z * tan) + 1f) * Screen.height / 2f);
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
        // In Unity, setting InputField.text does not raise onEndEdit, which normally comes when
        // the user finishes editing, so it is raised here by hand.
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
        if (!(t is RectTransform) && (t.localPosition != Vector3.zero || t.localEulerAngles != Vector3.zero))
        {
            // 场景物体：给出本地位置与转角
            sb.Append(" 位置").Append(t.localPosition).Append(" 转角").Append(t.localEulerAngles);
        }
        var raw = t.GetComponent<RawImage>();
        if (raw != null && raw.texture != null)
        {
            // 显示着的图片：给出其大小
            sb.Append(" [图 ").Append(raw.texture.width).Append('x').Append(raw.texture.height).Append(']');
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
