/*
 * Hosts a UniWebView inside the `view` object of a UI panel. It creates the web view lazily, loads
 * `currUrl`, and shows it only after a page finishes with status 200; any other result hides it
 * and either shows `viewError` or reloads. Awake registers `view` with UniWebMgr, and Start
 * schedules an 8‑second check that reloads if no page result has been recorded. OnEnable either
 * re-shows an already loaded page or reloads. The shared flags `isFisrtLoaded` and `isWebLoading`
 * decide whether OnDisable destroys the web view or only hides it. While `isGoBackUnity` is set,
 * back keys fall through to the UI history when the page cannot go back.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PT_Web : X_UIBase
{
    /// <summary>
    /// Default address, copied to currUrl in Awake and replaced by InitWeb(string).
    /// </summary>
    public string url = "https://www.baidu.com/";
    private UniWebView webView;

    public GameObject view;
    public GameObject viewError;
    public UpdateCicle viewUpdate;
    public GameObject netError;
    public float viewUpdateTime = 0.1f;
    public float waitFisrtLoadedT = 5f;
    [HideInInspector]
    public bool isLoadSuccess;
    [HideInInspector]
    public bool isWebed = true;
    [HideInInspector]
    public bool isGoBackUnity = false;
    [HideInInspector]
    public List<int> filter = new List<int>();
    public Button updateB;

    /// <summary>
    /// True until the first Show; that show is delayed and faded, and later shows are immediate.
    /// </summary>
    private bool isFisrtLoad = true;
    /// <summary>
    /// Reset when a new web view is created and set by SetFisrtLoaded 0.4 s after a page result,
    /// whether the page succeeded or failed.
    /// </summary>
    private bool isFisrtLoaded = false;
    private bool isShowWeb = false;
    /// <summary>
    /// Set once Load has been issued; together with isFisrtLoaded it lets CloseNoFirst keep the web
    /// view alive instead of destroying it.
    /// </summary>
    private bool isWebLoading = false;

    private Rect rect;
    private float isFisrtLoadedT = 0,
        isFisrtLoadT = 0;

    private string currUrl = "";
    private string firstUrl = "";

    private Vector3 viewpos=Vector3.zero;

    /// <summary>
    /// Time of the last accepted back press; -1 lets the first press through.
    /// </summary>
    private float t = -1;

    private System.Action openLaterA = null;

    protected override void Awake()
    {
        base.Awake();
        viewpos = view.transform.localPosition;
        currUrl = url;
        // Paired with the Remove call in OnDestroy.
        X_SingletonMonoBehaviour<UniWebMgr>.Instance.Add(view);
    }
    protected override void Start()
    {
        base.Start();
        // ShowOrHide measures the first-show delay from this moment.
        isFisrtLoadT = Time.time;
        if (viewUpdate)
        { 
            viewUpdate.SetSure(() =>
            {
                ReLoad();
            });
        }
        // Retry if, 8 seconds after Start, neither OnOk nor OnError has marked the first load.
        Invoke("CheckLoad", 8);
    }
    public override void Init()
    {
        base.Init();
    }

    void CheckLoad()
    {
        if (gameObject != null)
        {
            if (!isFisrtLoaded)
            {
                ReLoad();
            }
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Back navigation through UndoMgr is blocked while the panel is enabled and restored in
        // OnDisable.
        UndoMgr.canBack = false;
        if (updateB)
        {
            // The listener is removed in OnDisable, so repeated enables don't stack reload
            // handlers.
            updateB.onClick.AddListener(() =>
            {
                ReLoad();
            });
        }
        if (isLoadSuccess)
        {
            ShowOrHide(true);
            return;
        }
        ReLoad();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        UndoMgr.canBack = true;
        if (updateB)
        {
            updateB.onClick.RemoveAllListeners();
        }
        CloseNoFirst();
    }
    public void InitWeb()
    {
        LoadWebDo();
    }
    public void InitWeb(string url)
    {
        currUrl = url;
        if (currUrl.Contains("/static."))
        {
            currUrl = currUrl.Replace("/static.", "/m.");
        }
        if (!currUrl.Contains("http:") && !currUrl.Contains("https:"))
        {
            currUrl = "https:"+currUrl;
        }
        firstUrl = currUrl;
        LoadWebDo();
    }

    void LoadWebDo()
    {
        if (viewUpdate)
        {
            viewUpdate.gameObject.SetActive(true);
        }
        if (view && view.GetComponent<Image>())
        {
            // Clears any placeholder sprite so it doesn't sit behind the web view.
            view.GetComponent<Image>().sprite = null;
        }
        StartCoroutine(LoadWebIE());
    }

    /// <summary>
    /// On the first run, it creates the UniWebView on `view` and subscribes to its events. Later
    /// runs reactivate the hidden web view child instead. The frame waits let the layout settle
    /// before UpdateFrame and Load.
    /// </summary>
    IEnumerator LoadWebIE()
    {
        if (webView == null)
        {
            isFisrtLoaded = false;
            view.gameObject.SetActive(true);
            webView = view.AddComponent<UniWebView>();
            // Zoom and wide viewport are enabled on every platform except Android.
            if (Application.platform != RuntimePlatform.Android)
            {
                webView.SetZoomEnabled(true);
                webView.SetUseWideViewPort(true);
            }
            // Ties the web view's frame to view's RectTransform, so each UpdateFrame call re-syncs
            // its on-screen position.
            webView.ReferenceRectTransform = view.GetComponent<RectTransform>();
            webView.SetCalloutEnabled(false);

            webView.OnMessageReceived += OnMessageReceived;
            webView.OnPageStarted += OnPageStarted;
            webView.OnPageFinished += OnPageFinished;
            webView.OnPageErrorReceived += OnPageErrorReceived;
            webView.OnShouldClose += OnShouldClose;
        }
        else
        {
            CheckUniWebViewL();
        }
        yield return null;
        UpFrame();
        yield return null;
        isWebLoading = true;
        webView.Load(currUrl);
        StopCoroutine(LoadWebIE());
    }
    public void UpFrame()
    {
        if (webView != null)
        {
            webView.UpdateFrame();
        }
    }

    /// <summary>
    /// Runs the page-side tweaks chosen by `filter`; exceptions are swallowed so a failing script
    /// doesn't stop the success path.
    /// </summary>
    void DoFilter()
    {
        if (webView == null)
        {
            return;
        }
        if (filter.Contains(0))
        {
            try
            { 
                string jsScriptStr = "function onFilterMeun(){ try{document.getElementsByClassName('meun-icon')[0].style.visibility=\'hidden\';}catch(e){}}";
                // The function is first added to the page and only called in the completion
                // callback, so it exists when it is evaluated.
                webView.AddJavaScript(jsScriptStr, (hander) =>
                {
                    webView.EvaluateJavaScript("onFilterMeun()", (loader) => { });
                });
            }
            catch { }
        }
        if (filter.Contains(1))
        {
            try
            {
                webView.EvaluateJavaScript("closeApp()", (loader) => { });
            }
            catch { }
        }
    }

    void OnMessageReceived(UniWebView _webView, UniWebViewMessage mes)
    {
        if (string.Equals(mes.Path, "goback"))
        {
            var b = mes.Args["isgoback"] == "true";
        }
    }

    void OnPageStarted(UniWebView _webView, string _url)
    {
        // Keeps currUrl on the page that most recently started loading.
        currUrl = _url;
    }
    void OnPageFinished(UniWebView _webView, int statusCode, string _url)
    {
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetDebug(statusCode.ToString());
        // Only status 200 counts as success; every other code goes to the error path.
        if (statusCode == 200)
        {
            OnOk();
        }
        else
        {
            OnError();
        }
    }
    void OnPageErrorReceived(UniWebView _webView, int statusCode, string error)
    {
        OnError();
    }

    void OnOk()
    {
        DoFilter();
        isLoadSuccess = true;
        ShowOrHide(true);
        // Marks the first load after a short delay, both here and in OnError.
        Invoke("SetFisrtLoaded", 0.4f);
    }

    void OnError()
    {
        isLoadSuccess = false;
        ShowOrHide(false);
        // The error view appears 0.1 s after the web view is hidden.
        Invoke("ErrorView", 0.1f);
        Invoke("SetFisrtLoaded", 0.4f);
    }

    void SetFisrtLoaded()
    {
        try
        { 
            // Only an active panel records the first load; while inactive, the flag stays false,
            // so CheckLoad reloads and CloseNoFirst destroys the web view.
            if (this.gameObject.activeInHierarchy)
            {
                if (!isFisrtLoaded)
                {
                    isFisrtLoaded = true;
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Returning false keeps the web view open; subclasses react by overriding ShouldClose.
    /// </summary>
    bool OnShouldClose(UniWebView _webView)
    {
        ShouldClose();
        return false;
    }

    public virtual void ShouldClose() { }

    /// <summary>
    /// With no error object assigned, it retries by reloading; an error object that is already
    /// visible is left as it is.
    /// </summary>
    void ErrorView()
    {
        if (viewError)
        {
            if (viewError.activeInHierarchy)
            { 
            }
            else
            {
                viewError.SetActive(true);
            }
        }
        else
        {
            ReLoad();
        }
    }

    /// <summary>
    /// False when no web view exists; otherwise it reports whether the page history has an earlier
    /// entry.
    /// </summary>
    public bool GetOnBack()
    {
        if (webView == null)
        {
            return false;
        }
        return webView.CanGoBack;
    }

    /// <summary>
    /// If the first load never completed or Load was never issued, the web view is destroyed so the
    /// next enable starts fresh. Otherwise it is hidden and view's first child is deactivated, and
    /// CheckUniWebViewL reactivates that child before the next show or reload.
    /// </summary>
    public void CloseNoFirst()
    {
        if (!isFisrtLoaded || !isWebLoading)
        {
            DestroyWeb();
        }
        else
        {
            if (webView != null)
            {
                ShowOrHide(false);
                if (view.transform.childCount > 0)
                {
                    view.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// When offline, it only shows netError and does nothing else. Passing false stops it from
    /// creating a web view when none exists yet.
    /// </summary>
    public void ReLoad(bool b = true)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (netError)
            {
                netError.SetActive(true);
            }
            return;
        }
        else
        {
            if (netError)
            {
                netError.SetActive(false);
            }
        }
        if (webView == null)
        {
            if (b)
            {
                LoadWebDo();
            }
        }
        else
        {
            CheckUniWebViewL();
            webView.UpdateFrame();
            webView.Reload();
        }
    }
    /// <summary>
    /// On the first show, it waits until openUILaterTime seconds have passed since Start. For
    /// example, with openUILaterTime 1 and Start at time 10, a call at 10.3 waits 0.7 s and then
    /// fades in over 0.12 s.
    /// </summary>
    public async void ShowOrHide(bool b)
    {
        if (b)
        {
            if (webView == null)
            {
                ReLoad();
            }
            else
            {
                CheckUniWebViewL();
                webView.UpdateFrame();
                if (isFisrtLoad)
                {
                    var waitT = openUILaterTime - Time.time + isFisrtLoadT;
                    if (waitT > 0)
                    {
                        await new WaitForSeconds(waitT);
                    }
                    // Re-syncs the frame, because the layout may have changed during the wait.
                    webView.UpdateFrame();
                    webView.Show(true, UniWebViewTransitionEdge.None, 0.12f);
                    isFisrtLoad = false;
                }
                else
                {
                    webView.Show(false);
                }
            }
        }
        else
        {
            if (webView != null)
            {
                webView.Hide(false);
            }
        }
    }
    /// <summary>
    /// Reactivates the first child of `view` after CloseNoFirst has hidden it.
    /// </summary>
    private void CheckUniWebViewL()
    {
        if (view.transform.childCount > 0)
        {
            var chT = view.transform.GetChild(0);
            if (!chT.gameObject.activeInHierarchy)
            {
                chT.gameObject.SetActive(true);
            }
        }

    }
    private void OnDestroy()
    {
        DestroyWeb();
        X_SingletonMonoBehaviour<UniWebMgr>.Instance.Remove(view);
    }
    /// <summary>
    /// Hides the web view, removes the component and destroys view's children, so Unity's null
    /// check on webView then passes and the next load builds a new one; exceptions are swallowed.
    /// </summary>
    void DestroyWeb()
    {
        try
        {
            if (webView != null)
            {
                webView.Hide(false);
                Destroy(webView);
                view.transform.DestroyChildren();
            }
        }
        catch { }
    }
    private void Update()
    {
        if (isGoBackUnity)
        {
            // `&&` binds before `||`, so Escape counts only on Android, while LeftArrow counts on
            // every platform.
            if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                GoBackUnity();
            }
        }
    }
    void GoBackUnity()
    {
        // Presses less than 0.9 s apart are ignored.
        if (Time.time - t < 0.9f)
        {
            return;
        }
        t = Time.time;
        // The UI history is undone only when the web page has no earlier entry; otherwise this
        // method does nothing more.
        if (!GetOnBack())
        {
            X_Singleton<X_UIEnterMgr>.Instance.Undo();
        }
    }
}
