/*
 * Scene component that gathers the dialog UI references set in the inspector. In Start it builds
 * the DialogManager from them, and getDialogManager hands out that instance.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace cynoro
{
    class DialogManagerController : MonoBehaviour
    {
        /*
         * Serialized Fields
         */
        [SerializeField]
        [Min(1f)]
        private float TextSpeed = 100f;
        [SerializeField]
        private Image DialogContainerLeft;
        [SerializeField]
        private Image DialogContainerRight;
        [SerializeField]
        private Image DialogContainerMiddle;
        [SerializeField]
        private TMP_Text PersonNameField;
        [SerializeField]
        private Image PersonImageField;
        [SerializeField]
        private TMP_Text SentanceField;
        [SerializeField]
        private Animator Animator;

        private DialogManager dialog_manager;


        // Start is called before the first frame update
        void Start()
        {
            // The Image and TMP_Text fields must all be assigned, because the DialogManager
            // constructor reads each one's sprite or text right away. TextSpeed becomes the
            // letters-per-second rate.
            DialogManagerInfo info = new()
            {
                text_speed = TextSpeed,
                dialog_container_left = DialogContainerLeft,
                dialog_container_middle = DialogContainerMiddle,
                dialog_container_right = DialogContainerRight,
                person_image_field = PersonImageField,
                person_name_field = PersonNameField,
                sentance_field = SentanceField,
                animator = Animator
            };

            dialog_manager = new DialogManager(info);
        }

        /// <summary>
        /// Returns null until Start has run.
        /// </summary>
        public DialogManager getDialogManager() {
            return dialog_manager;
        }
    }
}
