/*
 * A light that reacts to pawns entering and leaving its room through the RoomInhabitant events,
 * and that can optionally flicker. When a pawn enters, the light turns on. With Flicker set, a
 * coroutine then toggles the light at random intervals between MinWaitTime and MaxWaitTime until a
 * FlickerTime-second countdown ends or the room empties. Afterwards the light stays on or off
 * according to EnableAfterFlicker. SwitchedOn and SwitchedOff are raised on each change, and the
 * countdown timer is created only once a TimerManager can be obtained.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

using framework.core;
using framework.components.trigger;
using framework.gameframework;
using framework.gameframework.actors;
using framework.gameframework.timing;

namespace cynoro {
  [RequireComponent(typeof(Light2D))]
  [RequireComponent(typeof(RoomInhabitant))]
  public class LightSwitch : MonoBehaviour {
    public delegate void LightSwitchEvent();

    public LightSwitchEvent SwitchedOn;
    public LightSwitchEvent SwitchedOff;

    [SerializeField]
    private bool InitialSwitchState;
    [SerializeField]
    private bool Flicker;

    // If Flicker is true, the light will flicker for the specified amount of seconds.
    // Default value is 2 seconds.

    [Header("Flicker Settings")]
    [SerializeField]
    private float FlickerTime = 2.0f;
    [SerializeField]
    private float MinWaitTime = 0.2f;
    [SerializeField]
    private float MaxWaitTime = 0.5f;
    [SerializeField]
    private bool EnableAfterFlicker = true;


    private Light2D light_2d;
    private RoomInhabitant room_inhabitant;
    /// <summary>
    /// Set when the last pawn leaves. It stops a running flicker loop and forces the light off when
    /// the flicker ends.
    /// </summary>
    private bool is_empty_room;
    /// <summary>
    /// Keeps the flicker loop running. It is cleared when the timer finishes or the room empties,
    /// and it stops a pawn entering from starting a second flicker.
    /// </summary>
    private bool should_flicker;

    private System.Guid timer_id;
    private TimerManager timer_manager;

    private void Start() {
      light_2d = GetComponent<Light2D>();
      room_inhabitant = GetComponent<RoomInhabitant>();
      room_inhabitant.EnterRoom += onRoomEnter;
      room_inhabitant.ExitRoom += onRoomExit;

      // The timer manager may arrive frames later, while the lines below run at once, so
      // timer_manager can still be null here; the timer is then started once it is made.
      StartCoroutine(initializeTimerManager());

      // The initial state is applied without any pawn present; with flicker enabled, it starts the
      // same timer-plus-coroutine sequence that onRoomEnter uses.
      light_2d.enabled = InitialSwitchState;
      if (InitialSwitchState && Flicker) {
        if (FlickerTime > 0.0f) {
          should_flicker = true;
          timer_manager?.startTimer(timer_id, true);
        }

        StartCoroutine(flicker());
      }

      if (light_2d.enabled) {
        if (SwitchedOn != null) {
          SwitchedOn();
        }
      } else {
        if (SwitchedOff != null) {
          SwitchedOff();
        }
      }
    }

    private void onRoomEnter(TriggerOverlapCollection collection, GameObject gameObject) {
      Pawn pawn = gameObject.GetComponent<Pawn>();
      // A flicker already running is left to run; a second one would toggle the light as well.
      if(pawn != null && !should_flicker) {
        is_empty_room = false;
        light_2d.enabled = true;
        if (Flicker) {
          if (FlickerTime > 0.0f) {
            should_flicker = true;
            timer_manager?.startTimer(timer_id, true);
          }
          StartCoroutine(flicker());
        } else if (SwitchedOn != null) {
          SwitchedOn();
        }
      }
    }

    private void onRoomExit(TriggerOverlapCollection collection, GameObject gameObject) {
      // Acts only when no pawn remains in the room's overlap collection, so one pawn leaving while
      // another stays keeps the light on.
      if(collection.getGameObjectsWithComponentOfType<Pawn>().Count > 0) {
        return;
      }

      if (Flicker) {
        if (FlickerTime > 0.0f) {
          should_flicker = false;
          timer_manager?.stopTimer(timer_id);
        }
      } else if (SwitchedOff != null) {
        SwitchedOff();
      }

      light_2d.enabled = false;

      is_empty_room = true;
    }

    private void onFlickerTimerFinished(System.Guid timerID) {
      // Only the timer this switch created ends its flicker, and clearing should_flicker lets the
      // loop exit after its current wait.
      if (timer_id == timerID) {
        should_flicker = false;
        StopCoroutine(flicker());
      }
    }

    private IEnumerator flicker() {
      while (!ApplicationStatus.WantsToQuit && !is_empty_room && should_flicker) {
        yield return new WaitForSeconds(Random.Range(MinWaitTime, MaxWaitTime));
        light_2d.enabled = !light_2d.enabled;

        if (light_2d.enabled) {
          if (SwitchedOn != null) {
            SwitchedOn();
          }
        } else {
          if (SwitchedOff != null) {
            SwitchedOff();
          }
        }
      }

      // An emptied room always ends dark; otherwise EnableAfterFlicker decides the resting state.
      light_2d.enabled = is_empty_room ? false : EnableAfterFlicker;

      if (light_2d.enabled) {
        if (SwitchedOn != null) {
          SwitchedOn();
        }
      } else {
        if (SwitchedOff != null) {
          SwitchedOff();
        }
      }
    }

    private IEnumerator initializeTimerManager() {
      timer_manager = GamePlayStatics.get<TimerManager>();

      // Retries once per frame, through a new coroutine each time, until GamePlayStatics can
      // supply the manager.
      if(timer_manager == null) {
        yield return new WaitForEndOfFrame();
        StartCoroutine(initializeTimerManager());
      } else {
        if (FlickerTime > 0.0f) {
          TimerCreationInfo timer_creation_info;
          timer_creation_info.start_time = FlickerTime;
          // If a flicker began before the manager existed, should_flicker is already true, so the
          // timer starts as soon as it is created.
          timer_creation_info.start_on_creation = should_flicker;
          timer_creation_info.finish_behaviour = TimerFinishedBehaviour.RESET_STOP_ON_FINISHED;
          timer_creation_info.finished_delegate = onFlickerTimerFinished;
          timer_id = timer_manager.createTimer<CountDownTimer>(timer_creation_info);
        }
      }
    }
  }
}
