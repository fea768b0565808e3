/*
 * Pairs an animator with an element_slots count in one value type, so assigning it copies both
 * fields together.
 */
using framework.core.layers.helpers;
using framework.core.layers;
using framework.core.settings;
using framework.events;
using framework.utilities.attributes;
using framework.utilities;
using System.IO.MemoryMappedFiles;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using framework.components;

namespace cynoro
{
  public struct InventoryManagerInfo
  {
    public Animator animator;
    public int element_slots;
  }
}
