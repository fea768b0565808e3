/*
 * A concrete tab with no extra behaviour, exposing both AbstractTab factory paths, new object or
 * template copy, typed for Tab.
 */
using UnityEngine;

namespace framework.ui.huditems 
{
    public class Tab : AbstractTab
    {        
        public static Tab create(Transform parent, TabData data)
        {
            return AbstractTab.create<Tab, TabData>(parent, data);
        }

        public static Tab create(Transform parent, GameObject template, TabData data)
        {
            return AbstractTab.create<Tab, TabData>(parent, template, data);
        }
    }
}
