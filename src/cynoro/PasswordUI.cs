/*
 * A password prompt HUD. Opening it plays the open animation and turns off the player's input.
 * Submitting the field compares the text with the serialized password, ignoring case, raises
 * onSuccess or onFail, then restores input and closes the prompt. The game mode is looked up each
 * frame until it is found; before that, the prompt still opens and judges submissions but leaves
 * input and the close animation untouched.
 */
using UnityEngine;
using TMPro;

using framework.ui.hud;
using framework.gameframework;

namespace cynoro {
  public class PasswordUI : HUD {
    public delegate void PasswordEvent();
    public PasswordEvent onSuccess;
    public PasswordEvent onFail;

    [SerializeField]
    private string Password;
    [SerializeField]
    private Animator Animator;
    [SerializeField]
    private TMP_InputField InputField;

    private GameModeBase game_mode;

    private void Start() {
      InputField.onSubmit.AddListener(onInputFieldSubmitted);
      StartCoroutine(initializeGameMode());
    }

    public void startPasswordSubmission() {
      Animator.SetBool("IsOpen", true);

      if (game_mode == null) {
        return;
      }

      game_mode.PawnController.GetComponent<PlayerInputController>().PlayerInput.DeactivateInput();
    }

    private void onInputFieldSubmitted(string submission) {
      // With ignoreCase set to true, "Abc" matches "abc".
      if(string.Compare(Password, submission, true) == 0) {
        if(onSuccess != null) {
          onSuccess();
        }
      } else {
        if(onFail != null) {
          onFail();
        }
      }

      if (game_mode == null) {
        return;
      }

      game_mode.PawnController.GetComponent<PlayerInputController>().PlayerInput.ActivateInput();
      Animator.SetBool("IsOpen", false);
    }

    private System.Collections.IEnumerator initializeGameMode() {
      game_mode = GamePlayStatics.get<GameModeBase>();

      if (game_mode == null) {
        yield return new WaitForEndOfFrame();
        StartCoroutine(initializeGameMode());
      }
    }
  }
}
