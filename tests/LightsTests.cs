/*
 * Tests for room lights and shadow casters. Scripted runs walk the player through the lit rooms,
 * then read lamp states and active casters from the show printouts. Direct tests build a 4 x 4
 * room with a LightSwitch and two pawns. They check that the light follows occupancy, that Room
 * registers and forgets inhabitants, and how flickering interacts with the timer manager. A last
 * test covers where ShadowCasterPlayerAwareness puts its target point for each DisableShadowOver
 * mode.
 */
using System.Collections.Generic;
using System.Linq;
using cynoro;
using framework.components.trigger;
using framework.gameframework.actors;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

namespace Tests {
	public class LightsTests {
		// Whether each `show` of the lamp printed its light on, in order.
		private static List<bool> lampStates(string output, string lamp) {
			// Each loop takes the next printed block of the lamp from from; an empty block means
			// no more shows and ends the loop.
			var states = new List<bool>();
			for (int from = 0; ; ) {
				string block = ExampleRun.objectBlock(output, lamp, from);
				if (block == "") return states;
				// A block counts as on unless its light is printed as "Light2D (disabled)".
				states.Add(!block.Contains("Light2D (disabled)"));
				// Moving from past the found block makes each show count once, e.g. a block found
				// at 200 with length 80 sets from to 280.
				from = output.IndexOf(block, from) + block.Length;
			}
		}

		[Fact]
		public void RoomLightsFollowThePlayerAndTheFlickerSettles() {
			// Before the rooms, in LitRoom (48.5), between the rooms (52), in FlickerRoom (55.5) while it flickers.
			string output = ExampleRun.run(ExampleRun.OPENING + "; show Lamp; hold d 465; show Lamp; hold d 35; show Lamp; hold d 35"
				+ string.Concat(Enumerable.Repeat("; wait 5; show FlickerLamp", 30)));
			// The lit room's lamp is off before the player arrives, on inside the room and off
			// again between the rooms.
			Assert.Equal(new[] { false, true, false }, lampStates(output, "LitLamp"));
			// The first three shows come before FlickerRoom and must be off; the 30 later ones are
			// taken inside it.
			List<bool> flicker = lampStates(output, "FlickerLamp");
			Assert.Equal(new[] { false, false, false }, flicker.Take(3));
			List<bool> entered = flicker.Skip(3).ToList();
			// Three or more changes between consecutive states count as a flicker; the joined
			// states are the failure message.
			Assert.True(entered.Zip(entered.Skip(1)).Count(p => p.First != p.Second) >= 3, string.Join(",", entered));
			// FlickerTime 2 s is over: it stays as EnableAfterFlicker (off) with the player still inside.
			Assert.All(entered.TakeLast(10), on => Assert.False(on));
		}

		[Fact]
		public void ShadowCastersNearThePlayerAreActive() {
			// At the start, below the pillar's top (y -0.5), back on the lane, then far along at x 42.
			string[] shows = ExampleRun.run(ExampleRun.OPENING + "; show Shadow; hold s 10; show Shadow; hold w 10; show Shadow; hold d 400; show Shadow")
				.Split("> show Shadow").Skip(1).ToArray();
			// A caster counts as active in a show when its block header appears in that show's
			// text; the names are joined in a fixed order.
			string active(string show) => string.Join(" ", new[] { "ShadowNear", "ShadowFar", "ShadowPillar" }.Where(n => show.Contains("\n" + n + " (")));
			Assert.Equal(new[] { "ShadowNear ShadowPillar", "ShadowNear", "ShadowNear ShadowPillar", "ShadowFar" }, shows.Select(active));
		}

		// A 4 x 4 room at the origin with its lamp, and two pawns A and B standing in it.
		private static LightSwitch lampInRoom(out GameObject a, out GameObject b) {
			// The room's BoxCollider2D is not listed here and comes in with these components; it
			// is sized to 4 x 4 around the origin.
			GameObject room = new GameObject("Room", typeof(Room), typeof(TriggerOverlapCollector));
			room.GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
			GameObject lamp = new GameObject("Lamp", typeof(LightSwitch));
			lamp.transform.SetParent(room.transform, false);
			// Both pawns stay at the origin, inside the room, until a test moves them.
			a = new GameObject("A", typeof(DefaultPawn), typeof(BoxCollider2D));
			b = new GameObject("B", typeof(DefaultPawn), typeof(BoxCollider2D));
			return lamp.GetComponent<LightSwitch>();
		}

		[Fact]
		public void LightStaysOnWhileAPawnIsInTheRoom() {
			Play.fresh();
			Light2D light = lampInRoom(out GameObject a, out GameObject b).GetComponent<Light2D>();

			EngineHost.frame();
			// The light is on while both pawns are inside, still on with only B inside, and off
			// once x 10 puts both outside the 4 x 4 room.
			Assert.True(light.enabled);
			a.transform.position = new Vector3(10, 0, 0);
			EngineHost.frame();
			Assert.True(light.enabled);
			b.transform.position = new Vector3(10, 0, 0);
			EngineHost.frame();
			Assert.False(light.enabled);
		}

		[Fact]
		public void RoomRegistersBeforeItsStartAndForgetsDestroyedInhabitants() {
			Play.fresh();
			Room room = new GameObject("Room", typeof(Room), typeof(TriggerOverlapCollector)).GetComponent<Room>();
			RoomInhabitant inhabitant = new GameObject("Inhabitant", typeof(RoomInhabitant)).GetComponent<RoomInhabitant>();
			// Registration happens before the first frame, that is before the room's Start, and
			// must survive it.
			room.registerInhabitant(inhabitant);
			EngineHost.frame();
			Assert.Equal(new[] { inhabitant }, room.Inhabitants);
			// Destroy takes effect at the end of the frame, so the next frame is the first in
			// which the room can forget the inhabitant.
			Object.Destroy(inhabitant.gameObject);
			EngineHost.frame();
			Assert.Empty(room.Inhabitants);
		}

		[Fact]
		public void FlickerWaitsForTheTimerManagerAndRunsOnceForTwoPawns() {
			Play.fresh();
			var errors = new List<string>();
			Application.logMessageReceived += (text, stack, type) => { if (type != LogType.Log) errors.Add(text); };
			LightSwitch light = lampInRoom(out GameObject a, out GameObject b);
			// Fields set by reflection: the light starts on, flickers, ends off, and waits exactly
			// 0.1 s between toggles.
			foreach (var (field, value) in new (string, object)[] { ("InitialSwitchState", true), ("Flicker", true), ("EnableAfterFlicker", false), ("MinWaitTime", 0.1f), ("MaxWaitTime", 0.1f) }) {
				Example.Project.set(light, field, value);
			}
			int switches = 0;
			// Both events add to one count, so switches is the number of toggles.
			light.SwitchedOn += () => switches++;
			light.SwitchedOff += () => switches++;
			// Both pawns start outside the room.
			a.transform.position = b.transform.position = new Vector3(10, 0, 0);

			// On at start with no timer manager yet: the flicker still ends 2 s after it comes.
			EngineHost.frame();
			// The timer manager appears only after the first frame, when the flicker has already
			// been asked for.
			framework.gameframework.timing.TimerManagerController.create();
			EngineHost.frames(120);
			Assert.False(light.GetComponent<Light2D>().enabled);
			// With no switches in the next 20 frames, the flicker is over and nothing restarted
			// it.
			int settled = switches;
			EngineHost.frames(20);
			Assert.Equal(settled, switches);

			// B comes in while A's flicker runs: one flicker, a toggle each 0.1 s for 2 s.
			a.transform.position = Vector3.zero;
			EngineHost.frames(10);
			b.transform.position = Vector3.zero;
			EngineHost.frames(120);
			// A toggle every 0.1 s for 2 s is about 20 switches; a second flicker for B would add
			// more than the range allows.
			Assert.InRange(switches - settled, 19, 22);
			Assert.Empty(errors);
		}

		[Fact]
		public void TargetPointFollowsDisableShadowOver() {
			Play.fresh();
			GameObject go = new GameObject("Caster", typeof(ShadowCasterPlayerAwareness));
			// The shape is in the caster's own space, and the caster stands at (1, 1).
			go.transform.position = new Vector3(1, 1);
			// The shape is offset by the caster's position (1, 1), giving an AABB from (2, 1) to
			// (4, 3) with its centre at (3, 2).
			go.GetComponent<ShadowCaster2D>().shapePath = new[] { new Vector3(1, 0), new Vector3(3, 0), new Vector3(3, 2), new Vector3(1, 2) };
			ShadowCasterPlayerAwareness aware = go.GetComponent<ShadowCasterPlayerAwareness>();
			EngineHost.frame();
			// Sets the mode by reflection, then reads the point computed for it.
			Vector3 at(DisableShadowOver over) {
				Example.Project.set(aware, "DisableShadowOver", over);
				return aware.TargetPoint;
			}
			Vector3 min = new Vector3(2, 1), max = new Vector3(4, 3);

			Assert.Equal(min, at(DisableShadowOver.AABB_MIN));
			Assert.Equal(max, at(DisableShadowOver.AABB_MAX));
			Assert.Equal(new Vector3(3, 2), at(DisableShadowOver.AABB_CENTER));
			// With no Target set, the closest and furthest modes both give zero.
			Assert.Equal(Vector3.zero, at(DisableShadowOver.CLOSEST_POINT));
			Assert.Equal(Vector3.zero, at(DisableShadowOver.FURTHEST_POINT));

			// A new Target stands at the origin, so the nearest AABB corner is (2, 1) and the
			// furthest is (4, 3); at (5, 5) the two swap.
			aware.Target = new GameObject("Target").transform;
			Assert.Equal(min, at(DisableShadowOver.CLOSEST_POINT));
			Assert.Equal(max, at(DisableShadowOver.FURTHEST_POINT));
			aware.Target.position = new Vector3(5, 5);
			Assert.Equal(max, at(DisableShadowOver.CLOSEST_POINT));
			Assert.Equal(min, at(DisableShadowOver.FURTHEST_POINT));
		}
	}
}
