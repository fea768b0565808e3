// The level's and the viewport's part for the tooltip HUD and the event system of the viewport.
using UnityEngine;

namespace Example {
	public static partial class Project {
		private static void viewportTooltips(GameObject viewport) {
		}
	}
}
