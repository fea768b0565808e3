/*
 * HUD subtype for the debug view that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace framework.diagnostics.ui {
	public class DebugViewport : framework.ui.hud.HUD {
		public DebugViewport() : base() { }
	}
}
