// The level's and the viewport's part for the equipment and letter pickups, the inventory and the notebook UI.
using UnityEngine;

namespace Example {
	public static partial class Project {
		private static void viewportPickups(GameObject viewport) {
		}
		private static void levelPickups() {
		}
	}
}
