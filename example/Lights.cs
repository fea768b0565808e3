// The level's and the viewport's part for the rooms with their lights and the shadow casters along the wall.
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using cynoro;
using framework.components.trigger;

namespace Example {
	public static partial class Project {
		private static void levelLights() {
			// Two rooms across the corridor: the lane walks into and out of each.
			room("LitRoom", 48.5f, "LitLamp", false);
			room("FlickerRoom", 55.5f, "FlickerLamp", true);
			// Shadow casters along the wall, each placed at its tiles with its shape around it.
			GameObject shadows = place("WallShadows", Vector3.zero, typeof(ShadowCaster2DTileMapPlayerAwereness));
			caster(shadows, "ShadowNear", 3, 5, 5, 6);
			caster(shadows, "ShadowFar", 40, 5, 42, 6);
			GameObject pillars = place("PillarShadows", Vector3.zero, typeof(ShadowCaster2DTileMapPlayerAwereness));
			set(pillars.GetComponent<ShadowCaster2DTileMapPlayerAwereness>(), "HeightAware", true);
			caster(pillars, "ShadowPillar", 3, -5, 4, -0.5f);
		}

		private static void room(string name, float x, string lamp, bool flicker) {
			GameObject room = place(name, new Vector3(x, 0, 0), typeof(Room), typeof(TriggerOverlapCollector));
			box(room, new Vector2(5, 8), true);
			LightSwitch light = child(room, lamp, new Vector3(0, 3, 0), typeof(LightSwitch)).GetComponent<LightSwitch>();
			if (flicker) {
				set(light, "Flicker", true);
				set(light, "EnableAfterFlicker", false);
			}
		}

		private static void caster(GameObject group, string name, float x0, float y0, float x1, float y1) {
			GameObject go = child(group, name, new Vector3((x0 + x1) / 2, (y0 + y1) / 2), typeof(ShadowCasterPlayerAwareness));
			float w = (x1 - x0) / 2, h = (y1 - y0) / 2;
			go.GetComponent<ShadowCaster2D>().shapePath = new[] { new Vector3(-w, -h), new Vector3(w, -h), new Vector3(w, h), new Vector3(-w, h) };
		}
	}
}
