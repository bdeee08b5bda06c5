/// <summary>
///  set ar,unAR pos
///  ar pos.Please assign this value in AR transform.
/// 
///  non-AR pos..
/// </summary>
public class ArTrans
{
    /// <summary>
    /// Plain holder with no validation; a null ArTrans is what callers use to mean "no hit".
    /// </summary>
    private UnityEngine.Vector3 _pos;
    private UnityEngine.Quaternion _rot;
    public UnityEngine.Vector3 pos
    {
        get
        {
            return this._pos;
        }
        set
        {
            this._pos = value;
        }
    }
    public UnityEngine.Quaternion rot
    {
        get
        {
            return this._rot;
        }
        set
        {
            this._rot = value;
        }
    }
    public ArTrans()
    {
    }
    /// <summary>
    /// Used for both AR hit results and the fixed non-AR origin (zero, identity).
    /// </summary>
    public ArTrans(UnityEngine.Vector3 v3, UnityEngine.Quaternion qua)
    {
        this.pos = v3;
        this.rot = qua;
    }
}
