/*
 * Each frame while Touched is set, tracks whether two or more fingers are down and forwards only
 * changes of that state to ARMgr's isTouchScale.
 */
using UnityEngine;

public class TouchMgr :X_SingletonMonoBehaviour<TouchMgr>
{
    private void Start()
    {
        
    }

    public bool Touched=true;
    bool touchMore2;
    void Update()
    {
        if (Touched)
        {

            if (Input.touchCount > 1)
            {
                TouchMore2 = true;
            }
            else
            {
                TouchMore2 = false;
            }
        }
       
    }

    bool TouchMore2
    {
        get { return touchMore2; }
        set
        {
            // Skipping equal values means ARMgr is written only on the frame the state flips.
            if (value != touchMore2)
            {
                touchMore2 = value;
                DoTouchMore2();
            }
        }
    }

    private void DoTouchMore2()
    {
        X_SingletonMonoBehaviour<ARMgr>.Instance.isTouchScale = touchMore2;
    }
}
