// Stand-in for Unity's Animator and AnimationClip: parameters are kept, nothing plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Behaviour {
		[Serializable] private class BoolParameter { public string name; public bool value; }
		// Serialized so that Instantiate copies the values (a parameter exists once it is set).
		[SerializeField] private List<BoolParameter> bools = new List<BoolParameter>();

		public void SetBool(string name, bool value) {
			BoolParameter p = bools.Find(b => b.name == name);
			if (p == null) bools.Add(new BoolParameter { name = name, value = value });
			else p.value = value;
		}
		public bool GetBool(string name) => bools.Find(b => b.name == name)?.value ?? false;
		public AnimatorControllerParameter[] parameters => bools.Select(b => new AnimatorControllerParameter { name = b.name }).ToArray();
	}

	public class AnimatorControllerParameter {
		public string name { get; set; }
	}

	public class AnimationClip : Object {
		// Seconds; the host sets it as the imported clip would have it.
		public float length { get; internal set; }
	}
}
