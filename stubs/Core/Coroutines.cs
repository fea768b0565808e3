// Stand-in for Unity's coroutine scheduler: Coroutine, WaitForSeconds, WaitForEndOfFrame and the
// MonoBehaviour calls that start and stop them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method_name;
		internal object waiting_for;
		internal int yield_frame;
		internal float resume_time;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame { }

	internal static class Coroutines {
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine start(MonoBehaviour owner, IEnumerator routine, string name) {
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError($"StartCoroutine: '{owner.name}' is inactive, so no coroutine runs on it");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, method_name = name };
			all.Add(co);
			step(co);
			return co;
		}

		private static void step(Coroutine co) {
			bool more;
			try {
				more = co.routine.MoveNext();
			}
			catch (Exception e) {
				Debug.LogException(e);
				finish(co);
				return;
			}
			if (co.done) return;
			if (!more) {
				finish(co);
				return;
			}
			co.waiting_for = co.routine.Current;
			co.yield_frame = Time.frameCount;
			if (co.waiting_for is WaitForSeconds wait) co.resume_time = Time.time + wait.seconds;
		}

		private static void finish(Coroutine co) {
			co.done = true;
			all.Remove(co);
		}

		private static bool ready(Coroutine co, bool endOfFrame) {
			object w = co.waiting_for;
			if (endOfFrame) return w is WaitForEndOfFrame;
			switch (w) {
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Time.time + 1e-5f >= co.resume_time;
				// Any other yielded value, a Coroutine or an AsyncOperation among them, resumes on
				// the next frame in this stub, while Unity waits until that coroutine or operation
				// has finished.
				default: return Time.frameCount > co.yield_frame;
			}
		}

		// Resumes the coroutines that were waiting when this phase began.
		internal static void resume(bool endOfFrame) {
			foreach (Coroutine co in all.Where(c => ready(c, endOfFrame)).ToArray()) {
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) continue;
				step(co);
			}
		}

		internal static void stop(Coroutine co) {
			if (co != null) finish(co);
		}

		internal static void stopAll(MonoBehaviour owner) {
			foreach (Coroutine co in all.Where(c => c.owner == (object) owner).ToArray()) finish(co);
		}
	}
}
