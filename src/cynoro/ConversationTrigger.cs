/*
 * Base for trigger areas: any 2D collider that enters and carries a Player component hands that
 * player to the subclass's triggerConversation.
 */
using framework.gameframework;
using UnityEngine;

namespace cynoro
{
    public abstract class ConversationTrigger : MonoBehaviour
    {
        public abstract void triggerConversation(Player player);

        private void OnTriggerEnter2D(Collider2D collision)
        {
            Player player = collision.GetComponent<Player>();
            if (player != null) {
                triggerConversation(player);
            }
        }
    }
}
