/*
 * Equipment carrying the DoorKey asset that KeyCardDoorLock compares; its equip hooks do nothing.
 */
using UnityEngine;

namespace cynoro
{
    class KeyCard : Equipment
    {
        [SerializeField] private DoorKey DoorKey;

		public DoorKey Key { get { return DoorKey; } }

        protected override void onStart()
        {
            
        }

        protected override void onEquip()
        {
            
        }

        protected override void onUnEquip()
        {
            
        }
    }
}
