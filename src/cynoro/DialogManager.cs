/*
 * Runs the dialog box UI. A conversation becomes a queue of sentences, and each advance dequeues
 * one, restyles the box from the speaker's Person and types its text out letter by letter. The
 * constructor records the box's starting sprites and texts, and five seconds after a conversation
 * ends they are put back. OpenedDialogBox and ClosedDialogBox let callers react when the box opens
 * or closes, for example the triggers that swap input maps. Coroutines run through GamePlayStatics
 * because a plain class cannot start them itself.
 */
using framework.gameframework;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace cynoro
{
    public class DialogManager
    {
        public DialogManagerEvent OpenedDialogBox;
        public DialogManagerEvent ClosedDialogBox;

        public delegate void DialogManagerEvent();

        private Conversation current_conversation;
        
        /// <summary>
        /// Sentences still to show. startConversation fills the queue, and each displayNextSentence
        /// takes one.
        /// </summary>
        private Queue<Sentence> sentences;

        private Sprite initial_container_image_left;
        private Sprite initial_container_image_right;
        private Sprite initial_container_image_middle;
        private Sprite intial_person_display_image;
        private string initial_person_name;
        private string initial_dialog_text;

        private DialogManagerInfo manager_info;

        /// <summary>
        /// Every UI field in info must be assigned. Their current sprites and texts are read here
        /// as the values that resetValues restores.
        /// </summary>
        public DialogManager(DialogManagerInfo info)
        {
            manager_info = info;
            sentences = new Queue<Sentence>();
            initial_container_image_left = info.dialog_container_left.sprite;
            initial_container_image_right = info.dialog_container_right.sprite;
            initial_container_image_middle = info.dialog_container_middle.sprite;
            intial_person_display_image = info.person_image_field.sprite;
            initial_person_name = info.person_name_field.text;
            initial_dialog_text = info.sentance_field.text;
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                displayNextSentence();
            }
        }

        public void startConversation(Conversation conversation)
        {
            // Starting the conversation that is already running is ignored, so re-entering a
            // trigger does not restart it. After endConversation clears it, the same one can start
            // again.
            if (current_conversation && current_conversation.GetInstanceID() == conversation.GetInstanceID()) {
                return;
            }
            current_conversation = conversation;

            sentences.Clear();

            foreach (Sentence sentence in conversation.Sentences)
            {
                sentences.Enqueue(sentence);
            }

            manager_info.animator.SetBool("IsOpen", true);
            if (OpenedDialogBox != null)
            {
                OpenedDialogBox.Invoke();
            }

            // Shows the first sentence at once. An empty conversation closes the box immediately
            // through endConversation.
            displayNextSentence();
        }

        public void displayNextSentence()
        {
            if (sentences.Count == 0)
            {
                endConversation();
                return;
            }

            Sentence sentence = sentences.Dequeue();

            // Only sprites that are set replace the shown ones. A speaker without one keeps
            // whatever the previous speaker or the starting layout showed.
            if (sentence.PersonSpeaking.Container.ImageLeft != null) {
                manager_info.dialog_container_left.sprite = sentence.PersonSpeaking.Container.ImageLeft;
            }
            if (sentence.PersonSpeaking.Container.ImageRight != null)
            {
                manager_info.dialog_container_right.sprite = sentence.PersonSpeaking.Container.ImageRight;
            }
            if (sentence.PersonSpeaking.Container.ImageMiddle != null)
            {
                manager_info.dialog_container_middle.sprite = sentence.PersonSpeaking.Container.ImageMiddle;
            }
            manager_info.person_name_field.text = sentence.PersonSpeaking.Name;
            if (sentence.PersonSpeaking.DisplayImage != null)
            {
                manager_info.person_image_field.sprite = sentence.PersonSpeaking.DisplayImage;
            }
            
            // Stopped first so that an unfinished earlier sentence stops appending letters
            // alongside the new one.
            GamePlayStatics.stopAllCoroutines();
            GamePlayStatics.startCoroutine(typeSentence(sentence.Value));
        }

        public void endConversation()
        {
            current_conversation = null;
            manager_info.animator.SetBool("IsOpen", false);
            if (ClosedDialogBox != null)
            {
                ClosedDialogBox.Invoke();
            }
            GamePlayStatics.startCoroutine(resetValues());
        }

        #region Coroutines
        IEnumerator typeSentence(string sentence)
        {
            manager_info.sentance_field.text = "";
            foreach (char letter in sentence.ToCharArray())
            {
                manager_info.sentance_field.text += letter;
                // The delay per letter is 1 / text_speed seconds, so 0.01 s at 100. WaitForSeconds
                // resumes on a frame, so at 60 fps the text grows by about one letter per frame.
                yield return new WaitForSeconds(1f / (manager_info.text_speed));
            }
        }

        IEnumerator resetValues()
        {
            yield return new WaitForSeconds(5f);
            manager_info.dialog_container_left.sprite = initial_container_image_left;
            manager_info.dialog_container_right.sprite = initial_container_image_right;
            manager_info.dialog_container_middle.sprite = initial_container_image_middle;
            manager_info.person_image_field.sprite = intial_person_display_image;
            manager_info.person_name_field.text = initial_person_name;
            manager_info.sentance_field.text = initial_dialog_text;
        }
        #endregion
    }
}
