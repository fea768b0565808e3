/*
 * Supplies the scene WorldActor's World to InstanceHandle. It returns null while no actor exists
 * or its World is not yet built, which makes InstanceHandle try again.
 */
using System;
using UnityEngine;
using framework.utilities;

namespace cynoro.world {
    public class WorldActorHandle : InstanceHandle<World> {
        protected override World getHandle() {
            WorldActor worldActor = UnityEngine.Object.FindObjectOfType<WorldActor>();
            if(worldActor == null) { return null; }
            return worldActor.getWorld();
        }
    }
}
