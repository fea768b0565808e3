/*
 * Declares two enums: monologue versus dialogue, and four directional equipment slots.
 */
using System;
using UnityEngine;

namespace cynoro {
public enum DialogType {
  MONOLOGUE,
  DIALOGUE,
}

[Serializable]
public enum EquipmentSlotType {
  UP,
  DOWN,
  LEFT,
  RIGHT,
}
}
