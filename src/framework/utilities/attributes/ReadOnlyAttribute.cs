using UnityEngine;

namespace framework.utilities.attributes
{
    
    /// <summary>
    /// NOTE: Only for a Drawer (Property, not a serializable class)
    /// 
    /// Draws a serialized field as read-only.  This means it is visible in the inspector
    /// but cannot be changed.
    /// 
    /// This is useful when creating a component that gets a certain reference on AwakeOrReset
    /// like transform or an attached component.
    /// 
    /// This attribute makes sure that the visible field is not changeable.
    /// </summary>
    public class ReadOnlyAttribute : PropertyAttribute { }

    //-------------------------------------------------------------------------
    /// <summary>
    /// NOTE: Only for a Drawer (Property, not a serializable class
    /// 
    /// Allows you to start a read only group within your serialized object.
    /// Use EndReadOnlyGroup to complete the group.
    /// </summary>
    public class BeginReadOnlyGroupAttribute : PropertyAttribute { }

    /// <summary>
    /// NOTE: Only for a Drawer (Property, not a serializable class
    /// 
    /// Allows you to end a read only group withing your serialized object.
    /// </summary>
    public class EndReadOnlyGroupAttribute : PropertyAttribute { }
}
