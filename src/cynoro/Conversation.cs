/*
 * Base asset type that gives a dialog type and its ordered sentences.
 */
using UnityEngine;

namespace cynoro
{
    public abstract class Conversation : ScriptableObject
    {
        public abstract DialogType DialogType { get; }
        public abstract Sentence[] Sentences { get; }
    }
}
