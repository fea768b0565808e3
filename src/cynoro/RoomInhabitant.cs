/*
 * Passes the room's trigger add and remove events, which Room subscribes to onEnterRoom and
 * onExitRoom, on to whatever listens on EnterRoom and ExitRoom, such as LightSwitch. An event with
 * no listener is dropped.
 */
using UnityEngine;
using framework.components.trigger;

namespace cynoro {
  public class RoomInhabitant : MonoBehaviour {
    public delegate void RoomEvent(TriggerOverlapCollection collection, GameObject gameObject);

    public RoomEvent EnterRoom;
    public RoomEvent ExitRoom;

    public void onEnterRoom(TriggerOverlapCollection collection, GameObject gameObject) {
      if(EnterRoom != null) {
        EnterRoom(collection, gameObject);
      }
    }

    public void onExitRoom(TriggerOverlapCollection collection, GameObject gameObject) {
      if(ExitRoom != null) {
        ExitRoom(collection, gameObject);
      }
    }
  }
}
