/*
 * Asset holding the three box sprites for a speaker; DialogManager swaps in each one that is set.
 */
using UnityEngine;

namespace cynoro
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "Scriptable Objects/Dialog/Conversation Container")]
    public class ConversationContainer : ScriptableObject
    {
        /*
         * Serialized Fields
         */
        public Sprite ImageLeft;
        public Sprite ImageRight;
        public Sprite ImageMiddle;
    }
}
