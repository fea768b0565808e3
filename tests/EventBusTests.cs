/*
 * Tests for the layered event bus. Handlers register through an EventLayerRegister on their root,
 * or directly on an ObjectLayerStack, and the bus takes events from its active EventQueue and
 * hands them to handlers layer by layer. The tests pin down the delivery order, consumption,
 * turning layers off, the register results and the queue's ring behaviour, using the Ping and
 * Claim events and the Catcher handler below.
 */
using System.Collections.Generic;
using framework.core.layers;
using framework.events;
using framework.events.layers;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EventBusTests
    {
        // A caller's event and handler, as a game defines them.
        public class Ping : Event
        {
            private readonly EventCategory category;
            public Ping(EventCategory category, int type = 1) : base(null) { this.category = category; EventType = type; }
            public override int EventType { get; }
            public override EventCategory EventCategory => category;
        }

        /// <summary>
        /// Claim differs from Ping only by IConsumable. The test expects a consumable event to stop
        /// at the first handler that returns true, while a plain Ping reaches every handler
        /// whatever they return.
        /// </summary>
        public class Claim : Ping, IConsumable
        {
            public Claim(EventCategory category) : base(category) { }
        }

        public class Catcher : MonoBehaviour, IEventHandler
        {
            /// <summary>
            /// log is static and shared by every Catcher, so each test clears it before use.
            /// </summary>
            public static readonly List<string> log = new List<string>();
            public bool claims = true;
            public EventCategory EventCategory => Categories.F_GAMEPLAY;
            /// <summary>
            /// Records the handler's object name in delivery order and returns claims as the
            /// result.
            /// </summary>
            public bool handleEvent(IEvent evt) { log.Add(name); return claims; }
        }

        private static GameObject catcher(string name, Transform parent, bool claims)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.AddComponent<Catcher>().claims = claims;
            return go;
        }

        [Fact]
        public void ViewportRegistersOnTheBus()
        {
            string output = ExampleRun.run("wait 10; show Viewport");
            // Once registered, the viewport keeps a RegisterID and its EventLayerRegister is gone.
            string viewport = ExampleRun.objectBlock(output, "Viewport(Clone)");
            Assert.DoesNotContain("error", output);
            Assert.Contains("RegisterID", viewport);
            Assert.DoesNotContain("EventLayerRegister", viewport);
        }

        [Fact]
        public void EventsReachHandlersOnEnabledLayersHighestFirstOnePerFrame()
        {
            Play.fresh();
            Catcher.log.Clear();
            // layer 0: a handler on a child, registering before the bus exists; layer 5 (UI): a root
            // that does not claim, and a child that does
            var low = new GameObject("low");
            GameObject lowChild = catcher("lowChild", low.transform, true);
            low.AddComponent<EventLayerRegister>();
            EngineHost.frame();
            EventBus bus = EventBusController.create(-1, 8).Instance;
            EngineHost.frame();

            GameObject high = catcher("high", null, false);
            high.layer = 5;
            catcher("highChild", high.transform, true);
            high.AddComponent<EventLayerRegister>();
            EngineHost.frame();
            Assert.Null(low.GetComponent<EventLayerRegister>());
            Assert.True(EventLayerRegistrar.isRegistered(lowChild));

            var gameplay = new EventCategory(Categories.F_GAMEPLAY);
            bus.Active.enqueue(new Ping(gameplay));
            bus.Active.enqueue(new Claim(gameplay));
            EngineHost.frame();
            // One event is delivered per frame. The Ping reaches the UI layer's root and child,
            // then layer 0.
            Assert.Equal(new[] { "high", "highChild", "lowChild" }, Catcher.log);
            Catcher.log.Clear();
            EngineHost.frame();
            // The Claim stops at highChild, the first handler that returns true, so lowChild is
            // not reached.
            Assert.Equal(new[] { "high", "highChild" }, Catcher.log);

            Catcher.log.Clear();
            // With layer 5 off, the gameplay Ping reaches only lowChild. The UI Ping logs nothing,
            // since every Catcher has the gameplay category.
            EventLayerActivator.disableLayer(5);
            Assert.False(EventLayerActivator.isEnabled(5));
            Assert.True(EventLayerActivator.isEnabled(0));
            bus.Active.enqueue(new Ping(gameplay));
            bus.Active.enqueue(new Ping(Categories.F_UI));
            EngineHost.frames(2);
            Assert.Equal(new[] { "lowChild" }, Catcher.log);
            EventLayerActivator.enableLayer(5);
            Assert.True(EventLayerActivator.isEnabled(5));
        }

        [Fact]
        public void RegisterResultsAndDestroyUnregisters()
        {
            Play.fresh();
            var root = new GameObject("root");
            var stack = new ObjectLayerStack(1);  // layer 0, taking the scene's roots
            var lone = new GameObject("lone");
            var child = new GameObject("child");
            child.transform.SetParent(lone.transform);

            // root is already on layer 0 as a scene root. child fails because its parent is not
            // registered. Registering lone also covers child. late, parented afterwards, registers
            // on its own.
            Assert.Equal(RegisterResult.ALREADY_REGISTERED, stack.registerObject(root));
            Assert.Equal(RegisterResult.FAILED, stack.registerObject(child));
            Assert.Equal(RegisterResult.SUCCESS, stack.registerObject(lone));
            Assert.True(stack.isRegistered(child));
            var late = new GameObject("late");
            late.transform.SetParent(lone.transform);
            Assert.Equal(RegisterResult.SUCCESS, stack.registerObject(late));

            // After one frame the destroyed objects leave the stack, leaving lone with child under
            // it.
            Object.Destroy(root);
            Object.Destroy(late);
            EngineHost.frame();
            ObjectNode node = Assert.Single(((ObjectLayer) stack[0]).Nodes);
            Assert.Same(lone.transform, node.Transform);
            Assert.Same(child.transform, ((ObjectNode) Assert.Single(node.Childeren)).Transform);
        }

        [Fact]
        public void QueueKeepsRingOrderAndActiveSwitchesQueues()
        {
            Play.fresh();
            new GameObject("scene");
            // A capacity of 3 is enough for the wrap-around below.
            var first = new EventQueue(3);
            var bus = new EventBus(0, first);
            var changes = new List<(EventQueue, EventQueue)>();
            bus.ActiveEventQueueChanged += (previous, current) => changes.Add((previous, current));
            Ping a = new Ping(Categories.F_UI), b = new Ping(Categories.F_UI, 2), c = new Ping(Categories.F_UI, 3);

            first.enqueue(a);
            first.enqueue(b);
            Assert.Same(a, bus.getNextEvent());
            // The predicate is checked against the queued events; this type 2 Ping matches b,
            // which is still queued, so it is dropped, while c, of type 3, is added.
            first.enqueue(new Ping(Categories.F_UI, 2), (incoming, queued) => incoming.EventType != queued.EventType);
            first.enqueue(c, (incoming, queued) => incoming.EventType != queued.EventType);

            var second = new EventQueue(4);
            bus.Active = second;
            // The bus reads from whichever queue is active, and second is empty.
            Assert.False(bus.hasNextEvent());
            bus.Active = null;
            bus.Active = first;
            // The handler gets the previous and current queue each time, null included.
            Assert.Equal(new[] { (first, second), (second, null), (null, first) }, changes);
            Assert.Same(b, bus.getNextEvent());
            first.enqueue(a);  // the tail has wrapped to the front
            Assert.Same(c, bus.getNextEvent());
            Assert.Same(a, bus.getNextEvent());
            Assert.False(bus.hasNextEvent());

            // A queue holds as many events as it has channels, and drops one past that.
            var full = new EventQueue(2);
            // c is the third event in a queue of two, so it is dropped and the queue is empty
            // after two reads.
            full.enqueue(a);
            full.enqueue(b);
            full.enqueue(c);
            Assert.Same(a, full.getNextEvent());
            Assert.Same(b, full.getNextEvent());
            Assert.True(full.IsEmpty);
        }
    }
}
