/*
 * One-speaker conversation asset. Its lines are sorted by Order, and each becomes a sentence
 * spoken by Person.
 */
using System;
using UnityEngine;

namespace cynoro
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Dialog/Monologue")]
    public class Monologue : Conversation
    {
        /*
         * Serialized Fields
         */

        [Tooltip("Person speaking")]
        public Person Person;
        [Tooltip("What he/she has to say")]
        public ConversationElement[] Elements;

        public override DialogType DialogType => DialogType.MONOLOGUE;

        public override Sentence[] Sentences {
            get {
                // Sorts the serialized Elements array itself, so after the first read its stored
                // order follows Order. Elements with equal Order may swap.
                Array.Sort(Elements, new ConversationElementComparer());

                Sentence[] sentences = new Sentence[Elements.Length];
                for (int i = 0; i < Elements.Length; i++) {
                    sentences[i] = new();
                    sentences[i].PersonSpeaking = this.Person;
                    sentences[i].Value = Elements[i].Sentance;
                }

                return sentences;
            }
        }
    }
}
