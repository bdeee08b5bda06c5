/*
 * Tracks web view objects and shows or hides them together. On close, it calls CloseNoFirst on the
 * parent PT_Web of each active view and deactivates the first child of every view that has
 * children. On open, it reloads active views with children through their parent PT_Web. Exceptions
 * in each step are swallowed so the loop continues, then the optional callback runs and, on close,
 * X_WindowManager is told to check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebMgr:X_SingletonMonoBehaviour<UniWebMgr>
{
    private void Start()
    {
        
    }

    List<GameObject> uniWebs=new List<GameObject>();
    public void Add(GameObject uniWebView)
    {
        uniWebs.Add(uniWebView);
    }

    public void Remove(GameObject uniWebView)
    {
        if (uniWebs.Contains(uniWebView))
        {
            uniWebs.Remove(uniWebView);
        }
    }
    public void OpenClose(bool oc, Action action = null)
    {
        for (int i = 0; i < uniWebs.Count; i++)
        {
            // Unity's bool conversion is false for destroyed objects, so entries destroyed without
            // Remove are skipped.
            if (uniWebs[i])
            {
                try
                {
                    if (!oc&&uniWebs[i].activeInHierarchy&&uniWebs[i].GetComponentInParent<PT_Web>()
                        )
                    {
                        uniWebs[i].GetComponentInParent<PT_Web>().CloseNoFirst();
                    }
                }
                catch
                {

                }
                try
                {
                    // Only views with at least one child are hidden or reloaded.
                    if (uniWebs[i].transform.childCount > 0)
                    {
                        if (!oc)
                        {
                            uniWebs[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                        else
                        {
                            if (uniWebs[i].activeInHierarchy && uniWebs[i].GetComponentInParent<PT_Web>()
                                )
                            {
                                uniWebs[i].GetComponentInParent<PT_Web>().ReLoad(true);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        if (action != null)
        {
            action();
        }

        if (!oc)
        {
            X_SingletonMonoBehaviour<X_WindowManager>.Instance.CheckUniWebClose();
        }
    }
}
