/*
 * Lets a player inside the doorway toggle the door's lock by interacting while carrying a KeyCard
 * with the same DoorKey asset. The interaction handler is added on entry and removed on exit.
 */
using System;
using UnityEngine;

namespace cynoro
{
    class KeyCardDoorLock : DoorLock
    {
        [SerializeField] private DoorKey DoorKey;

        protected override void onStart()
        {
            
        }

        protected override void onPlayerEnteredDoorWay(Player player)
        {
            player.OnInteract += onPlayerInteraction;
        }

        protected override void onPlayerExitedDoorWay(Player player)
        {
            player.OnInteract -= onPlayerInteraction;
        }

        private void onPlayerInteraction(Player player)
        {
            // Only the first KeyCard in the equipment array is checked, with no test of
            // IsEquipped.
            KeyCard playerKeyCard = Array.Find(player.PlayerEquipment, e => e is KeyCard) as KeyCard;
            if (playerKeyCard != null && playerKeyCard.Key.GetInstanceID() == DoorKey.GetInstanceID())
            {
                if (DoubleDoor.IsLocked)
                {
                    DoubleDoor.unlockIt();
                }
                else
                {
                    DoubleDoor.lockIt();
                }
            }
        }
    }
}
