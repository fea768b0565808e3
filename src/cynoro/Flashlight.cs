/*
 * Equipment that turns its Light2D on when equipped and off when unequipped, including the unequip
 * call made in Start.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

namespace cynoro
{
    class Flashlight : Equipment
    {
        [SerializeField] private Light2D Light;

        protected override void onStart()
        {
            
        }

        protected override void onEquip()
        {
            Light.enabled = true;
        }

        protected override void onUnEquip()
        {
            Light.enabled = false;
        }
    }
}
