using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test panel that forwards slider values to the camera and shows them.
/// </summary>
public class test : MonoBehaviour
{
    public Text text1;
    public Text text2;
    public Text text3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Writes the slider value straight to the camera singleton, then echoes it in the first label.
    /// </summary>
    public void SetA(float f)
    {
        SingletonMonoBehaviour<MT_Camera>.Instance.v3 = f;
        text1.text = f.ToString();
    }

    public void SetB(float f)
    {
        
    }

    public void SetC(float f)
    {
        
    }
}
