/*
 * Marks a replacement for PT_AR whose Start passes the instance on to the stored __Hotfix_Start
 * handle.
 */
using UnityEngine;
using wxb;

namespace hot
{
    [AutoInitAndRelease]
    [ReplaceType(typeof(PT_AR))]
    public class HotPT_AR
    {
        static Hotfix __Hotfix_Start;

        [ReplaceFunction]
        static void Start(PT_AR pt_ar)
        {
            __Hotfix_Start.Invoke(pt_ar);
        }
    }
}
