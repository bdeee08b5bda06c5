/*
 * Marks a replacement for PT_Loading whose Load hands the given instance to the stored
 * __Hotfix_Load handle and returns nothing.
 */
using UnityEngine;
using wxb;

namespace hot
{
    [AutoInitAndRelease]
    [ReplaceType(typeof(PT_Loading))]
    public static class HotPT_Loading
    {
        static Hotfix __Hotfix_Load;

        [ReplaceFunction]
        public static void Load(PT_Loading pt_loading)
        {
            __Hotfix_Load.Invoke(pt_loading);
        }

    }
}
