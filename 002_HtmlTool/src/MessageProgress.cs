/*
 * Drives a progress bar: SetScrollFloat sets the scrollbar size, capped at 1, and once the value
 * passes 0.9999 shows a completion text and destroys its own object 0.02 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageProgress : MonoBehaviour
{
    [SerializeField]
    private Text text;
    [SerializeField]
    private Scrollbar scrollbar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        
    }

    /// <summary>
    /// 进度条进度设置
    /// </summary>
    public void SetScrollFloat(float f)
    {
        if (scrollbar)
        {
            scrollbar.size = f > 1 ? 1 : f;
        }
        if (f > 0.9999f)
        {
            if (text)
            {
                text.text = "数据更成功";
            }
            // Invoke finds the method by its name string, so renaming DestroySelf would stop this
            // call from running.
            Invoke("DestroySelf", 0.02f);
        }
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}
