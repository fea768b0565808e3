/*
 * Maps slot types to slot transforms and moves equipment under the matching slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    [Serializable]
    public class EquipmentSlotElement
    {
        public EquipmentSlotType Type;
        public EquipmentSlot Slot;
    }

    public class EquipmentController : MonoBehaviour
    {
        [SerializeField] private List<EquipmentSlotElement> Elements;

        public void AssignTo(EquipmentSlotType type, Equipment equipment)
        {
            // Find returns the first element with that type; no match or a null slot leaves the
            // equipment where it is.
            var element = Elements.Find(e => e.Type == type);
            if (element == null || element.Slot == null) return;
            if (equipment.transform.parent != element.Slot.transform)
            {
                // Setting parent keeps the world pose, so only the local position is then reset to
                // the slot's origin.
                equipment.transform.parent = element.Slot.transform;
                equipment.transform.localPosition = Vector3.zero;
            }
        }
    }
}
