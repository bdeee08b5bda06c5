/*
 * Lazily creates one shared instance of T for each closed generic type, using double-checked
 * locking so threads that race on first access all receive the same object.
 */
using UnityEngine;


public class X_Singleton<T> where T : new()
{
    private static T s_singleton = default(T);
    private static object s_objectLock = new object();

    protected X_Singleton()
    {
     
    }

    public static T Instance
    {
        get
        {
            if (X_Singleton<T>.s_singleton == null)
            {
                lock (X_Singleton<T>.s_objectLock)
                {
                    // Checked again inside the lock so a thread that waited there does not replace
                    // an instance another thread just stored.
                    if (X_Singleton<T>.s_singleton == null)
                    {
                        var defaultValue = default(T);
                        X_Singleton<T>.s_singleton = (defaultValue != null) ? defaultValue : new T();
                    }
                }
            }
            return X_Singleton<T>.s_singleton;
        }
    }

   
}
