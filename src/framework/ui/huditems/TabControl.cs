/*
 * A concrete tab control that builds Tab components from TabData through Tab.create, with the
 * overload picked by whether a template is set.
 */
using UnityEngine;

namespace framework.ui.huditems 
{
    public class TabControl : AbstractTabControl<Tab, TabData>
    {
        protected override Tab createTab(Transform transform, TabData data) { return Tab.create(transform, data); }
        protected override Tab createTab(Transform transform, GameObject templateTab, TabData data) { return Tab.create(transform, templateTab, data); }
    }
}
