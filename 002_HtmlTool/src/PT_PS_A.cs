/*
 * First-run sex-selection panel. The toggles set a local sex flag, false for woman and true for
 * man. Next saves that flag to player memory and opens pt_ps_b. Skip clears the first-select flag,
 * uploads likes, clears X_UIEnterMgr and opens the home panel. Listeners are attached in OnEnable
 * and removed in OnDisable, and UndoMgr.canBack stays false while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 性别
/// </summary>
public class PT_PS_A : X_UIBase
{
    public const string UIName = "pt_ps_a";
    /// <summary>
    /// The default false matches the woman toggle, so pressing Next without touching either toggle
    /// saves false.
    /// </summary>
    private bool sex = false;

    public Button skipB;
    public Button nextB;
    public Toggle womanT, manT;

    protected override void Start()
    {
        base.Start();


    }

    protected override void OnEnable()
    {
        UndoMgr.canBack = false;
        skipB.onClick.AddListener(()=> {
            SaveLike();
            // The clear happens after SaveLike and before the home panel is opened.
            X_Singleton<X_UIEnterMgr>.Instance.Clear();

            string pt_name = "pt_kanjia";
            if (AppConst.isWebHome)
            {
                pt_name = "pt_homepage";
            }

            new X_UIDo().Message(pt_name, null)
                            .UISet(true, true, false, false, false)
                            .UISetB(0.1f, true, false, false)
                            .UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right)
                            .UIEnter(true)
                            .Del();
        });
        nextB.onClick.AddListener(() => {
            // Next saves only the sex and leaves IsFirstSelectLike unchanged, unlike Skip.
            SaveSex();
            new X_UIDo().Message("pt_ps_b", null)
                                    .UISet(false, true, false, false, false)
                                    .UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right)
                                    .UIEnter(true)
                                    .Del();
        });

        womanT.onValueChanged.AddListener((bool b)=> {
            if (b)
            {
                // Only a toggle turning on is handled; turning one off leaves sex as it was, so
                // the last toggle switched on decides the value.
                sex = false;
            }
        });

        manT.onValueChanged.AddListener((bool b) => {
            if (b)
            {
                sex = true;
            }
        });

    }

    protected override void OnDisable()
    {
        UndoMgr.canBack = true;
        skipB.onClick.RemoveAllListeners();
        nextB.onClick.RemoveAllListeners();
        womanT.onValueChanged.RemoveAllListeners();
        manT.onValueChanged.RemoveAllListeners();
     
    }

    void SaveSex()
    {
        PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
        playerMemory.sex = sex;
        // The modified copy is assigned back so the sex value is stored.
        UserDataMgr.PlayerMemory = playerMemory;

    }
    void SaveLike()
    {

        PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
        playerMemory.IsFirstSelectLike = false;
        UserDataMgr.PlayerMemory = playerMemory;
        // The like upload follows the local save, so the stored first-select flag is false before
        // the request is made.
        SingletonMonoBehaviour<NetMgr>.Instance.UpLoadLike();
    }

}
