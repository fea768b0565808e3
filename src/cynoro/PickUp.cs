/*
 * Base class for pickups. It subscribes to the attached trigger collector's add and remove events
 * and passes only objects carrying a Player component to the subclass's enter and exit hooks.
 * Subclasses do their own setup in onStart, which runs after the subscriptions are made.
 */
using framework.components.trigger;
using UnityEngine;

namespace cynoro {
  [RequireComponent(typeof(TriggerOverlapCollector))]
  public abstract class PickUp : MonoBehaviour {
    private TriggerOverlapCollector trigger_overlap_collector;

    protected abstract void onStart();
    protected abstract void playerEnteredTrigger(Player player);
    protected abstract void playerExitTrigger(Player player);

    private void Start() {
      trigger_overlap_collector = GetComponent<TriggerOverlapCollector>();
      trigger_overlap_collector.Collection.onGameObjectAdded += onGameObjectAdded;
      trigger_overlap_collector.Collection.onGameObjectRemoved += onGameObjectRemoved;

      onStart();
    }

    private void onGameObjectAdded(TriggerOverlapCollection collection, GameObject obj) {
      // Objects in the trigger that have no Player component are ignored.
      Player player = obj.GetComponent<Player>();
      if (player != null) {
        playerEnteredTrigger(player);
      }
    }

    private void onGameObjectRemoved(TriggerOverlapCollection collection, GameObject obj) {
      Player player = obj.GetComponent<Player>();
      if (player != null) {
        playerExitTrigger(player);
      }
    }
  }
}
