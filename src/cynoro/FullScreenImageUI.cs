/*
 * A HUD that shows a sprite full screen: setImage assigns the sprite, displayImage opens it by
 * setting the animator's IsOpen flag, and Start clears that flag.
 */
using UnityEngine;
using UnityEngine.UI;

using framework.ui.hud;

namespace cynoro {
  public class FullScreenImageUI : HUD {
    [SerializeField]
    private Image Image;
    [SerializeField]
    private Animator Animator;

    protected override void Start() {
      base.Start();
      Animator.SetBool("IsOpen", false);
    }

    public void setImage(Sprite sprite) {
      Image.sprite = sprite;
    }

    public void displayImage() {
      Animator.SetBool("IsOpen", true);
    }
  }
}
