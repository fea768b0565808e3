/*
 * DoorLock whose start and doorway hooks are all empty, so it reacts to no player entering or
 * leaving.
 */
using UnityEngine;

namespace cynoro
{
    public class ElectronicDoorLock : DoorLock
    {
        protected override void onStart()
        {
            
        }

        protected override void onPlayerEnteredDoorWay(Player player)
        {
            
        }

        protected override void onPlayerExitedDoorWay(Player player)
        {
            
        }
    }
}
