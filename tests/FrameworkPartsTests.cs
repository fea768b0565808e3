/*
 * Tests for smaller framework parts: the trigger overlap collector, line intersection, the
 * singleton MonoBehaviour, the destroy dispatcher around application quit, the observer subjects,
 * OptionalInt's text and PathUtilities.buildPath. Each fact stands alone; the ones that touch
 * scene objects start with Play.fresh and advance frames through EngineHost.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using framework.components;
using framework.components.trigger;
using framework.core;
using framework.math;
using framework.utilities;
using framework.utilities.dispatchers;
using framework.utilities.patterns;
using framework.utilities.patterns.observer;
using Xunit;

namespace Tests {
	/// <summary>
	/// A bare singleton type for SingletonMonoBehaviourIsFoundThenNullAfterItsDestroy.
	/// </summary>
	public class Solo : SingletonMonoBehaviour<Solo> { }

	public class FrameworkPartsTests {
		/// <summary>
		/// Counts notify calls through both interfaces. The event overload accepts the event first,
		/// which is what sets its Handled flag.
		/// </summary>
		private class Counter : IObserver, IEventObserver {
			public int calls;
			public bool notify(ISubject subject) => ++calls > 0;
			public bool notify(ISubject subject, IObserverEvent evt) {
				((ObserverEvent) evt).accept();
				return notify(subject);
			}
		}

		[Fact]
		public void TriggerCollectionFiltersEnterAndExitAndDropsDestroyedObjects() {
			Play.fresh();
			var errors = new List<string>();
			Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(text); };
			var collector = new GameObject("Collector", typeof(TriggerOverlapCollector)).GetComponent<TriggerOverlapCollector>();
			// The filter keeps every object except the one named "Rejected".
			collector.addFilter(new Filter(go => go.name != "Rejected"));
			var events = new List<string>();
			collector.Collection.onGameObjectAdded += (c, go) => events.Add("+" + go.name);
			collector.Collection.onGameObjectRemoved += (c, go) => events.Add("-" + go.name);
			GameObject walker = new GameObject("Walker", typeof(BoxCollider2D));
			GameObject rejected = new GameObject("Rejected", typeof(BoxCollider2D));
			EngineHost.frame();
			// Both objects overlap the collector, but only walker passes the filter.
			Assert.Equal(new[] { walker }, collector.Collection.OverlappingObjects);

			// Moving both away raises an exit for walker only; rejected never raised an enter, so
			// it raises no exit.
			walker.transform.position = rejected.transform.position = new Vector3(5, 0, 0);
			EngineHost.frame();
			Assert.Equal(new[] { "+Walker", "-Walker" }, events);

			walker.transform.position = Vector3.zero;
			EngineHost.frame();
			// Destroying walker while it overlaps clears the collection within a frame and raises
			// its exit without logging errors.
			Object.Destroy(walker);
			EngineHost.frame();
			Assert.Equal(0, collector.Collection.Count);
			EngineHost.frame();
			Assert.Equal(new[] { "+Walker", "-Walker", "+Walker", "-Walker" }, events);
			Assert.Empty(errors);
		}

		[Fact]
		public void LinesIntersectOnlyWhenCrossingInsideBothSegments() {
			var across = new Line(new Vector2(0, 0), new Vector2(4, 0));
			LineIntersectionResult crossing = across.intersect(new Line(new Vector2(1, -1), new Vector2(1, 1)));
			Assert.True(crossing.intersection);
			// The crossing at x 1 is 1/4 of the way along the 4 unit lhs, and it is halfway along
			// rhs, which runs from y -1 to 1.
			Assert.Equal((0.25f, 0.5f), (crossing.intersection_delta_lhs, crossing.intersection_delta_rhs));

			LineIntersectionResult parallel = across.intersect(new Line(new Vector2(0, 1), new Vector2(4, 1)));
			Assert.False(parallel.intersection);
			// Parallel lines report no intersection and an infinite delta.
			Assert.Equal(float.PositiveInfinity, parallel.intersection_delta_lhs);

			// Touching at an endpoint does not count.
			Assert.False(across.intersect(new Line(new Vector2(4, 0), new Vector2(4, 2))).intersection);
		}

		[Fact]
		public void SingletonMonoBehaviourIsFoundThenNullAfterItsDestroy() {
			Play.fresh();
			Solo placed = new GameObject("Solo", typeof(Solo)).GetComponent<Solo>();
			Assert.Same(placed, Solo.Instance);
			Object.Destroy(placed.gameObject);
			EngineHost.frame();
			Assert.Null(Solo.Instance);
		}

		[Fact]
		public void DestroyDispatcherStaysSilentOnceTheApplicationWantsToQuitUnlessForced() {
			Play.fresh();
			// ApplicationStatus.initialize is non-public, so reflection runs it to hook the quit
			// tracking into this fresh session.
			typeof(ApplicationStatus).GetMethod("initialize", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
			var destroyed = new List<string>();
			GameObject watched(string name, bool force) {
				var go = new GameObject(name);
				go.subscribeToDestroyDispatcher(o => destroyed.Add(o.name));
				go.GetComponent<DestroyDispatcher>().ForceEvent = force;
				return go;
			}
			Object.Destroy(watched("Before", false));
			EngineHost.frame();
			// A second listener turns the quit down, so frames go on with the latched wish to quit.
			Application.wantsToQuit += () => false;
			Application.Quit();
			Object.Destroy(watched("Quiet", false));
			Object.Destroy(watched("Forced", true));
			EngineHost.frame();
			// Before the quit every destroy is reported. After it only the dispatcher with
			// ForceEvent reports.
			Assert.Equal(new[] { "Before", "Forced" }, destroyed);
		}

		[Fact]
		public void SubjectSkipsNullObservers() {
			var subject = new Subject<IObserver>();
			subject.attach(null);
			// With only a null attached, notify reaches no observer and returns false.
			Assert.False(subject.notify());
			var counter = new Counter();
			subject.attach(null);
			subject.attach(counter);
			Assert.True(subject.notify());
			// Of the three attach calls, only the counter is counted in ObserverCount and
			// notified.
			Assert.Equal((1, 1), (counter.calls, subject.ObserverCount));

			// An ObserverEvent goes to each observer of an event subject.
			var events = new EventSubject<Counter>();
			events.attach(null);
			events.attach(counter);
			var evt = new ObserverEvent(events);
			Assert.True(events.notify(evt));
			Assert.True(evt.Handled);
		}

		[Fact]
		public void OptionalShowsItsValueOnlyWhenUsed() {
			// The value is printed only once UseValue is set; otherwise the text is "[No Value]".
			Assert.Equal("[No Value]", new OptionalInt { Value = 3 }.ToString());
			Assert.Equal("3", new OptionalInt { Value = 3, UseValue = true }.ToString());
		}

		[Fact]
		public void BuildPathJoinsEveryPartInOrderAndNothingGivesEmpty() {
			// The parts are joined as Path.Combine would join them, and both a null array and an
			// empty array give an empty string.
			Assert.Equal(Path.Combine("settings", "levels", "file"), PathUtilities.buildPath(new[] { "settings", "levels", "file" }));
			Assert.Equal("", PathUtilities.buildPath(null));
			Assert.Equal("", PathUtilities.buildPath(new string[0]));
		}
	}
}
