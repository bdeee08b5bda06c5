/*
 * Drives a paged GridLayoutGroup. Begin computes a local target position for a page index and
 * tweens the grid there over 0.3 s with DOTween; when the tween completes, that page becomes
 * UGUICenterOnClick.currentPage and its indicator toggle is switched on. Init indexes the toggles
 * under toggleContainer so that turning one on jumps to its page. Update advances one page after
 * more than 3 seconds without the left mouse button held, and after the last child it returns to
 * page 0 through RestSet.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UGUISpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static UGUISpringPanel current;
    public Vector3 target = Vector3.zero;
    public float strength = 10;

    RectTransform gridRectTransform;
    RectTransform ScrollRectRectTransform;
    bool isPositibe = true;


    public OnFinished onFinished;

    GridLayoutGroup gridLayoutGroup;
    Vector3 v3FromPos;

    public GameObject toggleContainer;
    public int intPage = 0;
    int allreadpage = 0;
    float dureationg;
    List<Toggle> alltogle;
    /// <summary>
    /// The number of pages: the bound for toggle jumps and auto-advance.
    /// </summary>
    private int ChileCount
    {
        get
        {
            return this.transform.childCount;
        }
    }
    void Awake()
    {
        // Begin repeats the grid lookup if it is missing here.
        gridRectTransform = transform.GetComponent<RectTransform>();
        gridLayoutGroup = GetComponent<GridLayoutGroup>();
        if (gridLayoutGroup == null)
        {

            Debug.LogError("当前物体上没有合适的GridLayoutGroup" + gameObject.name);
        }
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        alltogle = new List<Toggle>();
        alltogle.Clear();
        alltogle.AddRange(toggleContainer.GetComponentsInChildren<Toggle>());
        for (int i = 0; i < alltogle.Count; i++)
        {
            var toggle = alltogle[i];
            // Each toggle is renamed to its index. temnum copies i because the lambda would
            // otherwise share the single loop variable and see its final value.
            toggle.name = i.ToString();
            var temnum = i;
            toggle.onValueChanged.AddListener(b =>
            {
                if (b)
                {
                    UGUICenterOnClick.currentPage = temnum;

                    if (UGUICenterOnClick.currentPage < ChileCount)
                    Begin(transform.gameObject, UGUICenterOnClick.currentPage, 10);
                }
            });
        }
    }

    public void RestSet()
    {
        intPage = 0;
        dureationg = 0;
        UGUICenterOnClick.currentPage = 0;
        (transform as RectTransform).localPosition = Vector3.zero;
    }

    protected virtual void AdvanceTowardsPosition()
    {
        // Starts from the position captured in Begin and moves linearly to target; OnTowardsEnd
        // then publishes intPage.
        gameObject.transform.localPosition = v3FromPos;
        gameObject.transform.DOLocalMove(target, 0.3f).OnComplete(() =>
        {
            OnTowardsEnd();
        }).SetEase(Ease.Linear);
    }

    private void OnTowardsEnd()
    {
        UGUICenterOnClick.currentPage = intPage;
        SetTogleShow(UGUICenterOnClick.currentPage);

    }


    void Update()
    {
        // Holding the mouse restarts the idle timer. Frames add deltaTime until it exceeds 3, then
        // the next page is requested and the timer restarts.
        if (Input.GetMouseButton(0))
        {
            dureationg = 0;
        }
        else
        {
            if (dureationg <= 3)
            {
                dureationg += Time.deltaTime;
                return;
            }
            else
            {
                dureationg = 0;
                if (UGUICenterOnClick.currentPage + 1 < ChileCount)
                {
                    Begin(gameObject, UGUICenterOnClick.currentPage + 1, 10);
                    // Fires after the 0.3 s tween has finished, reselecting the toggle for the
                    // page just reached.
                    DOVirtual.DelayedCall(0.5f, () => SetTogleShow(UGUICenterOnClick.currentPage));
                } 
                else
                {
                    RestSet();
                    SetTogleShow(0);
                }
             
            }
        }
    }


    /// <summary>
    /// Needs Init to have run and a toggle at index i. Turning an off toggle on also runs its Init
    /// listener, which calls Begin for that page.
    /// </summary>
    void SetTogleShow(int i)
    {
        alltogle[i].isOn = true;
    }

    /// <summary>
    /// Gets or adds the panel on go, clamps the page, computes the target and starts the tween from
    /// go's current position.
    /// </summary>
    public UGUISpringPanel Begin(GameObject go, int posCount, float strength)
    {
        UGUISpringPanel sp = go.GetComponent<UGUISpringPanel>();

        if (sp == null)
        {
            sp = go.AddComponent<UGUISpringPanel>();
        }

        if (gridLayoutGroup == null)
        {
            gridLayoutGroup = GetComponent<GridLayoutGroup>();
        }



        // The clamp range comes from the number of UGUICenterOnClick components under the grid:
        // with 5 cells it is 0..4, so a request for page 7 becomes 4.
        int theCount = Mathf.Clamp(posCount, 0, ((GridLayoutGroup)gridLayoutGroup).GetComponentsInChildren<UGUICenterOnClick>().Length - 1);
        this.intPage = theCount;

        var theTargetPos = Vector3.zero;



        if (gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
        {
            // Example with cellSize.x=300, spacing.x=20 and constraintCount=1: the base term is 0
            // and page 2 gives -2*320=-640. Middle pages then shift +102 (0.34*300), giving -538.
            // The last page of 5 gives -1280+198=-1082.
            theTargetPos = new Vector3((gridLayoutGroup.cellSize.x) * (gridLayoutGroup.constraintCount - 1) / 2 - (theCount) * (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x), 0, 0);

            if (theCount > 0 && theCount < ((GridLayoutGroup)gridLayoutGroup).GetComponentsInChildren<UGUICenterOnClick>().Length - 1)
            {
                theTargetPos += new Vector3(gridLayoutGroup.cellSize.x * 0.34f, 0, 0);
            }
            else if (theCount == ((GridLayoutGroup)gridLayoutGroup).GetComponentsInChildren<UGUICenterOnClick>().Length - 1)
            {
                theTargetPos += new Vector3(gridLayoutGroup.cellSize.x * 0.66f, 0, 0);
            }
        }
        else if (gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedRowCount)
        {
            // Row grids use cell height only, with no spacing and no edge offsets.
            theTargetPos = new Vector3(0, (gridLayoutGroup.cellSize.y) * (gridLayoutGroup.constraintCount - 1) / 2 - (theCount) * (gridLayoutGroup.cellSize.y), 0);
        }

        gridRectTransform = go.transform as RectTransform;

        v3FromPos = gridRectTransform.localPosition;

        sp.target = theTargetPos;
        sp.strength = strength;

        AdvanceTowardsPosition();

        return sp;
    }

    /// <summary>
    /// Skips the page clamp and leaves intPage unchanged, so the tween's completion republishes the
    /// previous page.
    /// </summary>
    public UGUISpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        UGUISpringPanel sp = go.GetComponent<UGUISpringPanel>();

        if (sp == null)
        {
            sp = go.AddComponent<UGUISpringPanel>();
        }

        gridRectTransform = go.transform as RectTransform;
        v3FromPos = gridRectTransform.localPosition;
        sp.target = pos;
        sp.strength = strength;

        AdvanceTowardsPosition();

        return sp;
    }
}
