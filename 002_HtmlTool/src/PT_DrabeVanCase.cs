/*
 * Shows one article in a UI panel. Init takes an id from the command message and InitDo hides the
 * body, moves its container back to local Y 0 and asks NetMgr to load the article. The load
 * callback fills the title, category and date texts, rebuilds the GText body from the HTML content
 * and fills the related-item slots. Every body height change triggers CheckHeight, which restacks
 * the container's children. Each method first runs its static DelegateBridge instead, when one is
 * set.
 */
using System.Collections.Generic;
using DG.Tweening;
using HtmlTool;
using IL;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//生活家内容详情 3.4
public class PT_DrabeVanCase : X_UIBase
{
    public const string UIName = "pt_drabevancase";

    public Button backB;
    public Text titleT;
    public Text catT;
    public Text dateT;
    public GText gText;
    public List<Item_DrabevanCase> cases;

    /// <summary>
    /// The load callback compares against this by article_id; if it already holds the same article
    /// as the loaded one, the callback leaves the panel untouched.
    /// </summary>
    shjarticle mshjarticle;

    private static DelegateBridge __Hotfix_Start;
    private static DelegateBridge __Hotfix_OnEnable;
    private static DelegateBridge __Hotfix_OnDisable;
    private static DelegateBridge __Hotfix_Init;
    private static DelegateBridge __Hotfix_InitDo;
    private static DelegateBridge __Hotfix_CheckHeight;

    protected override void Start()
    {
        IL.DelegateBridge __Hotfix_Start = PT_DrabeVanCase.__Hotfix_Start;
        if (__Hotfix_Start != null)
        {
            __Hotfix_Start.__Gen_Delegate_Imp10(this);
        }
    }

    protected override void OnEnable()
    {
        IL.DelegateBridge __Hotfix_OnEnable = PT_DrabeVanCase.__Hotfix_OnEnable;
        if (__Hotfix_OnEnable != null)
        {
            __Hotfix_OnEnable.__Gen_Delegate_Imp10(this);
        }
        else
        {
            base.OnEnable();
            // Listeners are added on each enable and removed in OnDisable, so repeated enable
            // cycles do not stack duplicate handlers.
            backB.onClick.AddListener(() =>
            {
                X_Singleton<X_UIEnterMgr>.Instance.Undo();
            });
            gText.OnHeightChange.AddListener(CheckHeight);
        }
    }

    protected override void OnDisable()
    {
        IL.DelegateBridge __Hotfix_OnDisable = PT_DrabeVanCase.__Hotfix_OnDisable;
        if (__Hotfix_OnDisable != null)
        {
            __Hotfix_OnDisable.__Gen_Delegate_Imp10(this);
        }
        else
        {
            base.OnDisable();
            // RemoveAllListeners also drops any listener added to these events elsewhere, not only
            // the ones OnEnable added.
            backB.onClick.RemoveAllListeners();
            gText.OnHeightChange.RemoveAllListeners();
        }
    }

    public override void Init()
    {
        IL.DelegateBridge __Hotfix_Init = PT_DrabeVanCase.__Hotfix_Init;
        if (__Hotfix_Init != null)
        {
            __Hotfix_Init.__Gen_Delegate_Imp10(this);
        }
        else
        {
            // The as cast yields null when the message body is not a string, and that null id is
            // passed on to InitDo.
            string id = this.mCommand.MsgBody() as string;

            InitDo(id);
        }
    }

    public void InitDo(string id)
    {
        IL.DelegateBridge __Hotfix_InitDo = PT_DrabeVanCase.__Hotfix_InitDo;
        if (__Hotfix_InitDo != null)
        {
            __Hotfix_InitDo.__Gen_Delegate_Imp21(this, id);
        }
        else
        {
            // The body stays hidden until the load callback has content. Its container tweens to
            // local Y 0 over 0.34 seconds, snapping to whole values.
            gText.gameObject.SetActive(false);
            gText.transform.parent.DOLocalMoveY(0, 0.34f, true);
            SingletonMonoBehaviour<NetMgr>.Instance.LoadDrabevanCase(obj =>
            {
                if (obj == null || (mshjarticle != null && mshjarticle.article_id == obj.article_id))
                    return;
                titleT.text = obj.title;
                catT.text = obj.cat_name;
                dateT.text = obj.add_time;
                gText.gameObject.SetActive(true);
                gText.Clear();
                gText.Init(HtmlToGT.ConvertGT(obj.content, new List<string>() { "&nbsp;" }));
                // Slots fill in order: with 3 slots and 2 related items, slots 0 and 1 are shown
                // and initialised and slot 2 is hidden. Related items beyond the slot count are
                // not shown.
                for (int i = 0; i < cases.Count; i++)
                {
                    if (obj.relate_list.Count > i)
                    {
                        cases[i].gameObject.SetActive(true);
                        cases[i].Init(obj.relate_list[i]);
                    }
                    else
                    {
                        cases[i].gameObject.SetActive(false);
                    }
                }
            }, id);
        }
    }

    void CheckHeight(float gth)
    {
        IL.DelegateBridge __Hotfix_CheckHeight = PT_DrabeVanCase.__Hotfix_CheckHeight;
        if (__Hotfix_CheckHeight != null)
        {
            __Hotfix_CheckHeight.__Gen_Delegate_Imp56(this, gth);
        }
        else
        {
            // Active children are stacked top-down: each one's anchored Y is minus the summed
            // height of the active children above it. With heights 100, 50 (inactive) and 200, the
            // Y values are 0, unchanged and -100, and the container becomes 300 tall.
            float height = 0;
            for (int i = 0; i < gText.transform.parent.childCount; i++)
            {
                if (gText.transform.parent.GetChild(i).gameObject.activeInHierarchy)
                {
                    gText.transform.parent.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(gText.transform.parent.GetChild(i).GetComponent<RectTransform>().anchoredPosition.x, -height);
                    height += gText.transform.parent.GetChild(i).GetComponent<RectTransform>().rect.height;
                }
            }
            gText.transform.parent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        }
    }
}
