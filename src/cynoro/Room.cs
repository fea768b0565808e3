/*
 * A room that finds every RoomInhabitant among its descendants at start and wires each one to its
 * trigger collector, so objects entering or leaving the room's trigger reach that inhabitant's
 * enter and exit handlers. Each inhabitant is registered only once, matched by instance ID. It is
 * unregistered and unwired when its GameObject reports destruction. Inhabitants returns a new
 * array, so callers cannot change the registered list.
 */
using System.Collections.Generic;
using UnityEngine;
using framework.components.trigger;
using framework.gameframework.actors;
using framework.utilities.dispatchers;

namespace cynoro {
  public class Room : MonoBehaviour {
    public RoomInhabitant[] Inhabitants {
      get {
        // Created on demand, since Inhabitants or registerInhabitant may be called before Start.
        if (inhabitants == null) {
          inhabitants = new List<RoomInhabitant>();
        }
        return inhabitants.ToArray();
      }
    }

    private List<RoomInhabitant> inhabitants;
    private TriggerOverlapCollector collector;

    private void Start() {
      if (inhabitants == null) {
        inhabitants = new List<RoomInhabitant>();
      }

      // registerInhabitant also fetches collector, as it can be called before Start.
      collector = GetComponent<TriggerOverlapCollector>();
      // Walks the whole hierarchy below this room, not just the direct children.
      registerInhabitants(transform);
    }

    public void registerInhabitant(RoomInhabitant inhabitant) {
      if (inhabitants == null) {
        inhabitants = new List<RoomInhabitant>();
      }
      if (collector == null) {
        collector = GetComponent<TriggerOverlapCollector>();
      }

      // A second registration would subscribe the handlers twice, so they would fire twice per
      // event.
      RoomInhabitant placed_inhabitant = inhabitants.Find(i =>  i.GetInstanceID() == inhabitant.GetInstanceID());
      if (placed_inhabitant != null) {
        // Do not register the new item
        return;
      }

      collector.Collection.onGameObjectAdded += inhabitant.onEnterRoom;
      collector.Collection.onGameObjectRemoved += inhabitant.onExitRoom;

      DestroyDispatcherHelper.subscribeToDestroyDispatcher(inhabitant.gameObject, onInhabitantDestroyed);

      inhabitants.Add(inhabitant);
    }

    private void registerInhabitants(Transform transform) {
      foreach (Transform transform_itr in transform) {
        RoomInhabitant inhabitant = transform_itr.GetComponent<RoomInhabitant>();
        if (inhabitant != null) {
          registerInhabitant(inhabitant);
        }

        if (transform_itr.childCount > 0) {
          registerInhabitants(transform_itr);
        }
      }
    }

    private void onInhabitantDestroyed(GameObject gameObject) {
      RoomInhabitant inhabitant = gameObject.GetComponent<RoomInhabitant>();
      if (inhabitant == null) {
        Debug.LogWarning(string.Format("Room inhabitant was not found {0}", gameObject.name), gameObject);
        return;
      }

      inhabitants.Remove(inhabitant);
      DestroyDispatcherHelper.unsubscribeFromDestroyDispatcher(gameObject, onInhabitantDestroyed);

      // Removing the handlers means a destroyed inhabitant no longer receives trigger events.
      collector.Collection.onGameObjectAdded -= inhabitant.onEnterRoom;
      collector.Collection.onGameObjectRemoved -= inhabitant.onExitRoom;
    }
  }
}
