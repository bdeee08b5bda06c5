/*
 * Runs a search page. The typed text is added to a comma-separated history in PlayerMemory.searchs
 * and then opened as a web search in the pt_defaultweb panel. On enable, the history is split into
 * entries with empty pieces dropped, each entry is shown as a copy of mesObj under recomendP, and
 * the parent's UIGrid is given the count. The clear button empties the stored history and rebuilds
 * that list, and Start focuses the input field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class PT_Search : X_UIBase
{
    /// <summary>
    /// OnSearching appends the search text directly after this prefix to form the URL it opens.
    /// </summary>
    public string urlBefore = "https://m.shop.example//search/keywords=";

    public const string UIName = "pt_search";
    
    public Button back;
    public Button sure;
    public Button clearRecomend;

    public Transform panel;
    public InputField input;

    public GameObject mesObj;
    public Transform hotP;
    public Transform recomendP;

    bool close;
    float time = 1;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        input.ActivateInputField();

        LoadHot();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        Open();
        back.onClick.AddListener(() =>
        {
            X_Singleton<X_UIEnterMgr>.Instance.Undo();
        });
        sure.onClick.AddListener(() =>
        {
            if (input != null)
            {
                OnSearching(input.text);
            }
        });
        clearRecomend.onClick.AddListener(() =>
        {
            PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
            playerMemory.searchs = "";
            UserDataMgr.PlayerMemory = playerMemory;

            LoadRecomend();
        });

        LoadData();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        back.onClick.RemoveAllListeners();
        sure.onClick.RemoveAllListeners();
        clearRecomend.onClick.RemoveAllListeners();
    }
    
    void Open()
    {

    }

    void LoadData()
    {
        LoadRecomend();
    }

    void LoadHot()
    {
        List<string> hot = new List<string>();
        hot.Add("床");
        hot.Add("沙发");
        hot.Add("衣柜");
        hot.Add("餐桌");
        hot.Add("吊灯");
        hot.Add("床垫");
        hot.Add("净水器");
    }

    void LoadRecomend()
    {
        List<string> recomendL = UserDataMgr.PlayerMemory.searchs.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        InitMes(recomendL, recomendP);
    }

    void InitMes(List<string> list, Transform tansp)
    {
        // Clears the existing children before adding new copies, so each load rebuilds the list
        // from the stored history alone.
        tansp.DestroyChildren();

        for (int i = 0; i < list.Count; i++)
        {
            var item = Instantiate(mesObj, tansp);
            item.SetActive(true);
            item.GetComponent<TextLength>().Init(list[i]);
        }
        tansp.GetComponent<UIGrid>().OnCheckGrid(list.Count);
    }

    public void OnSearching(string str)
    {
        // Text that fails IsValid is neither recorded nor searched.
        if (!str.IsValid())
        {
            return;
        }

        PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
        // Appends a term only if it isn't already one of the split entries. For example, with an
        // empty history, searching "lamp" stores ",lamp", and RemoveEmptyEntries drops the leading
        // empty piece on the next split.
        if (playerMemory.searchs.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList().Contains(str) == false)
        {
            playerMemory.searchs = playerMemory.searchs + "," + str;
            UserDataMgr.PlayerMemory = playerMemory;
        }

        var url = urlBefore + str;
        // Swallows any exception from closing the web view or opening the panel, but by then the
        // term has already been saved to history.
        try
        {
            X_SingletonMonoBehaviour<UniWebMgr>.Instance.OpenClose(false);
            new X_UIDo().Message("pt_defaultweb", url).UISet(false, true, true, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Default).UIEnter().Del();
        }
        catch
        {

        }
    }
}
