/*
 * Unity component base whose overridable Load simply reports success with true.
 */
using UnityEngine;

public class X_MainLoadI : MonoBehaviour
{
    public virtual bool Load()
    {
        return true;
    }
}
