/*
 * Each enable stores this object's T in the static Instance, which disabling leaves set.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T :Component 
{
    protected static T instance;

    public static T Instance
    {
        get { return instance; }
    }

    public virtual void OnEnable()
    {
        instance = GetComponent<T>();
    }

    public virtual void OnDisable()
    {
    }
}
