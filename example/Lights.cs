// The level's and the viewport's part for the rooms with their lights and the shadow casters along the wall.
using UnityEngine;

namespace Example {
	public static partial class Project {
		private static void levelLights() {
		}
	}
}
