/*
 * Declares concrete UnityEvent subclasses for float, int, string and bool values and for lists of
 * float, int and string, so other components can hold typed event fields.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
public class UnityEventSys : MonoBehaviour
{
    #region UnityEvent
    public class E_float : UnityEvent<float> { }
    public class E_int : UnityEvent<int> { }
    public class E_string : UnityEvent<string> { }
    public class E_list_float : UnityEvent<List<float>> { }
    public class E_list_int : UnityEvent<List<int>> { }
    public class E_list_string : UnityEvent<List<string>> { }
    /// <summary>
    /// 通用的bool类型事件
    /// </summary>
    public class E_bool : UnityEvent<bool> { }
    #endregion
}
