/*
 * A serializable pairing of a context string with a sprite icon.
 */
using UnityEngine;

namespace framework.core.settings
{
  [System.Serializable]
  public struct CustomInputContextIcon {
    public string customInputContextString;
    public Sprite customInputContextIcon;
  }
}
