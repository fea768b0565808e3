/*
 * One displayed line: who speaks it and its text.
 */
using UnityEngine;

namespace cynoro
{
    public class Sentence
    {
        public Person PersonSpeaking;
        public string Value;
    }
}
