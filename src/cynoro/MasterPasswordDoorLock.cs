/*
 * Password lock that, after a correct password, also queues this object's ShowFullScreenImage
 * component on the ScriptedEventSequence.
 */
using System.Collections;
using UnityEngine;

namespace cynoro
{
    [RequireComponent(typeof(ShowFullScreenImage))]
    class MasterPasswordDoorLock : PasswordDoorLock
    {
        private ScriptedEventSequence scripted_event_sequence;

        protected override void onStart()
        {
            base.onStart();
            // Keeps its own sequence reference, separate from the base class's private one, filled
            // by the same retrying lookup.
            StartCoroutine(initializeScriptedEventSequence());
        }

        protected override void onPasswordSuccess()
        {
            // The base runs first, and the caller has already queued the confirmation monologue,
            // so the image event follows it in the sequence.
            base.onPasswordSuccess();

            ShowFullScreenImage showFullScreen = GetComponent<ShowFullScreenImage>();
            if (showFullScreen != null && scripted_event_sequence != null)
            {
                scripted_event_sequence.enqueNewEvent(showFullScreen);
            }
        }

        protected override void onPasswordFail()
        {
            base.onPasswordFail();
        }

        private IEnumerator initializeScriptedEventSequence()
        {
            scripted_event_sequence = framework.gameframework.GamePlayStatics.get<ScriptedEventSequence>();
            if (scripted_event_sequence == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeScriptedEventSequence());
            }
        }
    }
}
