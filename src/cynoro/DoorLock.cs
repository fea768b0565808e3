/*
 * Base for locks attached beside a DoubleDoor. In Start it looks up that door, subscribes to its
 * enter and exit events and then calls the subclass's onStart. Enter and exit events reach the
 * subclass hooks only when they come from this same door, compared by instance id.
 */
using UnityEngine;

namespace cynoro
{
    [RequireComponent(typeof(DoubleDoor))]
    public abstract class DoorLock : MonoBehaviour
    {
        private DoubleDoor double_door;
        public DoubleDoor DoubleDoor { get { return double_door; } }

        private void Start()
        {
            double_door = GetComponent<DoubleDoor>();
            double_door.onEnter += onPlayerEnter;
            double_door.onExit += onPlayerExit;
            onStart();
        }

        private void onPlayerEnter(DoubleDoor door, Player player)
        {
            if (double_door.GetInstanceID() == door.GetInstanceID())
            {
                onPlayerEnteredDoorWay(player);
            }
        }

        private void onPlayerExit(DoubleDoor door, Player player)
        {
            if (door.GetInstanceID() == double_door.GetInstanceID())
            {
                onPlayerExitedDoorWay(player);
            }
        }

        protected abstract void onStart();
        protected abstract void onPlayerEnteredDoorWay(Player player);
        protected abstract void onPlayerExitedDoorWay(Player player);
    }
}
