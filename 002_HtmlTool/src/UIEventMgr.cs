/*
 * Provides a lazily created single component: the first Instance access builds a GameObject named
 * UIEventMgr to hold it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIEventMgr : MonoBehaviour {
    private static UIEventMgr m_self;

    public static UIEventMgr Instance {
        get {
            if (m_self == null) {
                m_self = new GameObject("UIEventMgr").AddComponent<UIEventMgr>();
            }

            return m_self;
        }
    }
}
