/*
 * Conversation lines stored as assets, each with an Order number, plus a comparer that sorts them
 * by that number. Dialogue and Monologue pass the comparer to Array.Sort to order a speaker's
 * lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    /// <summary>
    /// Null sorts after every element, and two nulls are equal.
    /// </summary>
    public class ConversationElementComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            if (x == null) {
                return y == null ? 0 : 1;
            }
            if (y == null) {
                return -1;
            }
            // Both arguments are non-null here, so the result depends on Order alone.
            return (x as ConversationElement).CompareTo(y as ConversationElement);
        }
    }

    [System.Serializable]
    [CreateAssetMenu(menuName = "Scriptable Objects/Dialog/Conversation Element")]
    public class ConversationElement : ScriptableObject, IComparable
    {
        /*
         * Serialized Fields
         */
        [Tooltip("If this element is present in a dialog, in which order should it be visualized")]
        public int Order;
        [Tooltip("The sentece to display")]
        [TextArea(1, 10)]
        public string Sentance;

        public int CompareTo(object obj)
        {
            if (obj == null) {
                return 1;
            }
            ConversationElement other = obj as ConversationElement;
            if (other != null)
            {
                // Sorts by ascending Order, so 2 comes before 5. Equal values compare as 0, and
                // Array.Sort does not keep their original order.
                return Order.CompareTo(other.Order);
            }
            else
            {
                throw new ArgumentException("Object is not a ConversationElement");
            }
        }
    }
}
