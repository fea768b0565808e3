using framework.core.layers.helpers;
using framework.core.layers;
using framework.core.settings;
using framework.data;
using framework.events;
using framework.handlers.input;
using framework.utilities.attributes;
using framework.utilities.enumerables;
using framework.utilities.enumerations;
using framework.utilities.observers;
using framework.utilities;
using System.IO.MemoryMappedFiles;
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using framework.components;

namespace cynoro
{
  /// <summary>
  /// A value struct. Copies share the Animator reference, while element_slots is copied
  /// independently.
  /// </summary>
  public struct InventoryManagerInfo
  {
    public Animator animator;
    public int element_slots;
  }
}
