/*
 * Enumerates input device kinds: none, keyboard and gamepad; NONE is 0 and therefore the default
 * value.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using framework.events;
using framework.core.layers;
using framework.core.layers.helpers;
using framework.components;
using framework.core.settings;

namespace framework.core
{
  public enum InputDeviceType
  {
    NONE, KEYBOARD, GAMEPAD,
  }

}
