/*
 * Two-person conversation asset. Both speakers' lines are merged, sorted by Order and tagged with
 * whoever owns them.
 */
using System;
using UnityEngine;

namespace cynoro
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Dialog/Dialogue")]
    public class Dialogue : Conversation
    {
        /*
         * Serialized Fields
         */
        [Tooltip("PersonA in the dialog")]
        public Person PersonA;
        [Tooltip("What personA has to say")]
        public ConversationElement[] ElementsPersonA;
        [Tooltip("PersonB in the dialog")]
        public Person PersonB;
        [Tooltip("What personB has to say")]
        public ConversationElement[] ElementsPersonB;


        public override DialogType DialogType => DialogType.DIALOGUE;

        public override Sentence[] Sentences
        {
            get
            {
                // A new array on each read, so a Sentences call never reorders ElementsPersonA or
                // ElementsPersonB.
                ConversationElement[] all_elements = new ConversationElement[ElementsPersonA.Length + ElementsPersonB.Length];
                Array.Copy(ElementsPersonA, 0, all_elements, 0, ElementsPersonA.Length);
                Array.Copy(ElementsPersonB, 0, all_elements, ElementsPersonA.Length, ElementsPersonB.Length);
                // Interleaves the two speakers by Order, so A{1,3} and B{2} become A1, B2, A3.
                Array.Sort(all_elements, new ConversationElementComparer());

                Sentence[] sentences = new Sentence[all_elements.Length];

                for (int i = 0; i < all_elements.Length; i++ ) {
                    ConversationElement element_personA = Array.Find(ElementsPersonA, e => e.GetInstanceID() == all_elements[i].GetInstanceID());
                    sentences[i] = new();
                    // Ownership is found by instance ID in PersonA's array. A line not found there
                    // goes to PersonB, and one present in both arrays goes to PersonA.
                    sentences[i].PersonSpeaking = (element_personA != null) ? PersonA : PersonB;
                    sentences[i].Value = all_elements[i].Sentance;
                }

                return sentences;
            }
        }
    }
}
