/*
 * Bundles a text speed, three dialog container images, a person image, two TMP text fields and an
 * animator into one value type, so assigning it copies all of them together.
 */
using framework.utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using framework.components;
using framework.core;

namespace cynoro {
public struct DialogManagerInfo {
  public float text_speed;
  public Image dialog_container_left;
  public Image dialog_container_right;
  public Image dialog_container_middle;
  public Image person_image_field;
  public TMP_Text person_name_field;
  public TMP_Text sentance_field;
  public Animator animator;
}
}
