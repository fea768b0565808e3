using UnityEngine;

namespace cynoro
{
    /// <summary>
    /// Marks where equipment is held; EquipmentController parents equipment onto its transform.
    /// </summary>
    public class EquipmentSlot : MonoBehaviour
    {
    }
}
