/*
 * Pawn subtype that DebugCamera picks out as its focus; it adds nothing to Pawn.
 */
using UnityEngine;

using framework.gameframework.actors;
using framework.gameframework.actors.controllers;

namespace framework.diagnostics.actors {
	public class DebugPawn : Pawn {
		public DebugPawn() : base() {}
	}
}
