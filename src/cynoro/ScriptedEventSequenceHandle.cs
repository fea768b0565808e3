/*
 * Supplies the ScriptedEventSequence of the first ScriptedEventSequenceController found in the
 * scene, or null when there is none.
 */
using UnityEngine;
using framework.utilities;

namespace cynoro
{
    public class ScriptedEventSequenceHandle : InstanceHandle<ScriptedEventSequence>
    {
        protected override ScriptedEventSequence getHandle()
        {
            var controller = GameObject.FindObjectOfType<ScriptedEventSequenceController>();
            if (controller == null)
                return null;

            return controller.getScriptedEventSequence();
        }
    }
}
