/*
 * Holds the T component from whichever object ran Awake most recently; Instance is null until
 * then.
 */
using UnityEngine;

public class X_SingletonMonoBehaviour<T> : MonoBehaviour
{
    protected static T instance;
    public static T Instance
    {
        get
        {
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = GetComponent<T>();
    }
}
