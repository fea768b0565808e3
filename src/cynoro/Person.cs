/*
 * Speaker asset. Name is always written to the name field, while DisplayImage and the Container
 * sprites replace the shown ones only when set.
 */
using UnityEngine;

namespace cynoro
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Dialog/Person")]
    [System.Serializable]
    public class Person : ScriptableObject
    {
        /*
         * Serialized Fields
         */
        [Tooltip("Name of the person")]
        public string Name;
        [Tooltip("Display image of the person ( optional )")]
        public Sprite DisplayImage;
        [Tooltip("Visualization of the dialog box of the person")]
        public ConversationContainer Container;
    }
}
