/*
 * Tests for scripted events. A Step event that counts its ticks runs under a Cluster and a
 * Sequence. It also runs in the queue of a ScriptedEventSequenceController, including force stop
 * and resume, and as the event of a ScriptedEventTrigger. A last test runs the framework's
 * collision, movement and destroy events on a pawn possessed by a PlayerController. Tests either
 * call execute directly or advance frames with EngineHost, and they set done on a step to let the
 * parent or the queue move on.
 */
using cynoro;
using framework.gameframework;
using UnityEngine;
using Xunit;
using static Example.Project;

namespace Tests
{
    public class ScriptedEventTests
    {
        // A step that counts its ticks and finishes on the tick after `done` is set.
        private class Step : ScriptedEvent
        {
            public int ticks;
            public bool done;
            protected override void onStart() { }
            /// <summary>
            /// Once finished, execute returns at once, so ticks stop growing; the call that sees
            /// done still counts its tick before finishing.
            /// </summary>
            public override void execute()
            {
                if (IsFinished) return;
                ticks++;
                if (done) finishEvent();
            }
        }

        // A game mode without templates: it spawns the defaults, which these tests do not use.
        private class BareMode : GameModeBase { }

        /// <summary>
        /// With a null parent the step stays at the root, which is how events queued by hand are
        /// made; children keep local position on parenting.
        /// </summary>
        private static Step step(GameObject parent, string name = "step")
        {
            GameObject go = new GameObject(name, typeof(Step));
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go.GetComponent<Step>();
        }

        /// <summary>
        /// Builds a parent of type T with children a and b, then runs one frame so the parent's
        /// start-up code sees both before execute is called.
        /// </summary>
        private static T withSteps<T>(out Step a, out Step b) where T : ScriptedEvent
        {
            Play.fresh();
            T parent = new GameObject("parent", typeof(T)).GetComponent<T>();
            a = step(parent.gameObject, "a");
            b = step(parent.gameObject, "b");
            EngineHost.frame();
            return parent;
        }

        [Fact]
        public void ClusterTicksAllChildrenAndFinishesAfterTheLast()
        {
            Cluster cluster = withSteps<Cluster>(out Step a, out Step b);
            // A Cluster ticks every child on each execute.
            cluster.execute();
            Assert.Equal((1, 1), (a.ticks, b.ticks));
            a.done = true;
            // a is finished but b is not, so the cluster is not finished either.
            cluster.execute();
            Assert.False(cluster.IsFinished);
            b.done = true;
            cluster.execute();
            Assert.True(cluster.IsFinished);

            // With no children it has nothing to wait for.
            Cluster empty = new GameObject("empty", typeof(Cluster)).GetComponent<Cluster>();
            // After one frame the childless cluster is already finished, without any execute.
            EngineHost.frame();
            Assert.True(empty.IsFinished);
        }

        [Fact]
        public void SequenceTicksChildrenOneAfterAnother()
        {
            Sequence sequence = withSteps<Sequence>(out Step a, out Step b);
            // a finishes on the first execute; the second ticks only b, so each child has one
            // tick.
            a.done = true;
            sequence.execute();
            sequence.execute();
            Assert.Equal((1, 1), (a.ticks, b.ticks));
            Assert.False(sequence.IsFinished);
            b.done = true;
            sequence.execute();
            Assert.True(sequence.IsFinished);
        }

        [Fact]
        public void SequenceQueuesNewEventsAndResumesAfterForceStop()
        {
            Play.fresh();
            GameObject go = new GameObject("events", typeof(ScriptedEventSequenceController));
            set(go.GetComponent<ScriptedEventSequenceController>(), "StartOnPlay", true);
            Step first = step(go), queued = step(null);
            EngineHost.frames(2);
            ScriptedEventSequence sequence = go.GetComponent<ScriptedEventSequenceController>().getScriptedEventSequence();
            sequence.enqueNewEvent(queued);
            EngineHost.frames(2);
            // first was ticked once on each of the 4 frames while queued waited behind it.
            Assert.Equal((4, 0), (first.ticks, queued.ticks));
            first.done = true;
            EngineHost.frames(3);
            // A destroyed Unity object compares equal to null, so first has finished and been
            // removed, and queued ran in the remaining frames.
            Assert.True(first == null);
            Assert.Equal(2, queued.ticks);
            sequence.forceStopEvents();
            EngineHost.frames(3);
            Assert.Equal(2, queued.ticks);
            // After the force stop queued stayed at 2 ticks; playing again resumes the same event,
            // giving one more tick in the next frame.
            sequence.playEvents();
            EngineHost.frame();
            Assert.Equal(3, queued.ticks);

            // Once the resumed event is done, a new one starts at once again, even in the same frame.
            queued.done = true;
            // Calling update directly lets queued finish outside a frame, and later, queued after
            // that, still gets its first tick on the next frame.
            sequence.update();
            Step later = step(null);
            sequence.enqueNewEvent(later);
            EngineHost.frame();
            Assert.Equal(1, later.ticks);
        }

        [Fact]
        public void TriggerQueuesItsEventOnceWhenEnteredAgainBeforeItFinishes()
        {
            Play.fresh();
            var errors = new System.Collections.Generic.List<string>();
            // Anything other than a plain log counts as a failure here.
            Application.logMessageReceived += (text, stack, type) => { if (type != LogType.Log) errors.Add(text); };
            GameObject go = new GameObject("events", typeof(ScriptedEventSequenceController), typeof(ScriptedEventSequenceHandle));
            set(go.GetComponent<ScriptedEventSequenceController>(), "StartOnPlay", true);
            // busy keeps the sequence occupied while the trigger is entered.
            Step busy = step(go);
            // The trigger carries its own Step as the event it queues.
            GameObject trigger = new GameObject("trigger", typeof(ScriptedEventTrigger), typeof(Step));
            box(trigger, Vector2.one, true);
            // The player starts at x 5, away from the trigger at the origin.
            GameObject player = place("player", new Vector3(5, 0, 0), typeof(DefaultPlayerMovement), typeof(BoxCollider2D), typeof(Player));
            EngineHost.frames(3);

            // In, out and in again while the sequence is still busy, then one more event behind it.
            foreach (float x in new[] { 0f, 5f, 0f })
            {
                // Each position is held for one frame: inside, outside, then inside again while
                // busy still runs.
                player.transform.position = new Vector3(x, 0, 0);
                EngineHost.frame();
            }
            Step later = step(null);
            GamePlayStatics.get<ScriptedEventSequence>().enqueNewEvent(later);
            // Once busy is done, the trigger's step runs; finishing it removes the trigger object
            // and lets later start.
            busy.done = true;
            EngineHost.frames(2);
            trigger.GetComponent<Step>().done = true;
            EngineHost.frames(3);
            Assert.True(trigger == null);
            Assert.True(later.ticks > 0);
            // No camera manager here: the player waits for one.
            Assert.Empty(errors);
        }

        [Fact]
        public void ActorEventsActOnThePlayersPawn()
        {
            Play.fresh();
            // A game mode controller with an empty mode is created and given 3 frames before the
            // pawn exists.
            GameModeController.create(ScriptableObject.CreateInstance<BareMode>());
            EngineHost.frames(3);
            GameObject pawn = new GameObject("player", typeof(DefaultPlayerMovement), typeof(BoxCollider2D), typeof(Player));
            set(pawn.GetComponent<DefaultPlayerMovement>(), "Speed", 5f);
            set(pawn.GetComponent<DefaultPlayerMovement>(), "MaxSpeed", 5f);
            // Disabling the Player keeps its LateUpdate from running; the movement component still
            // moves the pawn.
            pawn.GetComponent<Player>().enabled = false; // its LateUpdate needs the camera manager
            PlayerController controller = new GameObject("controller", typeof(PlayerController)).GetComponent<PlayerController>();
            // Each event gets the controller as Origin, so the events act on the pawn it
            // possesses.
            controller.possess(pawn.GetComponent<Player>());
            T actorEvent<T>() where T : ScriptedEvent
            {
                T e = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
                set(e, "Origin", controller);
                return e;
            }
            DisableCollision disable = actorEvent<DisableCollision>();
            EnableCollision enable = actorEvent<EnableCollision>();
            MoveActorTo move = actorEvent<MoveActorTo>();
            set(move, "Target", place("target", new Vector3(1, 1, 0), typeof(PointOfInterest)).GetComponent<PointOfInterest>());
            set(move, "AcceptanceRadius", 0.05f);
            DestroyActor destroy = actorEvent<DestroyActor>();
            EngineHost.frame();

            disable.execute();
            Assert.False(pawn.GetComponent<BoxCollider2D>().enabled);
            enable.execute();
            Assert.True(pawn.GetComponent<BoxCollider2D>().enabled);
            // At most 40 rounds of execute plus a frame; the loop stops early once the event
            // finishes.
            for (int i = 0; i < 40 && !move.IsFinished; i++)
            {
                move.execute();
                EngineHost.frame();
            }
            Assert.True(move.IsFinished);
            Assert.True(Vector3.Distance(pawn.transform.position, new Vector3(1, 1, 0)) <= 0.05f);
            // The pawn ends within the radius of (1, 1) with its velocity set to zero.
            Assert.Equal(Vector3.zero, pawn.GetComponent<DefaultPlayerMovement>().CurrentVelocity);
            destroy.execute();
            EngineHost.frame();
            // After a frame both the pawn and the controller compare equal to null, so both were
            // destroyed.
            Assert.True(pawn == null && controller == null);
        }
    }
}
