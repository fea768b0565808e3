using UnityEngine;

namespace framework.utilities.attributes
{
    /// <summary>
    /// NOTE: Only for a Drawer (Property, not a serializable class
    /// 
    /// Attribute is used on an integer value to display it in the inspector with a SortingLayerDrawers
    /// which makes it easy to set the correct Sorting Layer from the inspector.
    /// </summary>
    public class SortingLayerAttribute : PropertyAttribute { }
}
