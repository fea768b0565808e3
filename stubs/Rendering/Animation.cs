// Stand-in for Unity's Animator and AnimationClip: parameters are kept, nothing plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Behaviour {
		[Serializable] private class BoolParameter { public string name; public bool value; }
		// Serialized so that Instantiate copies the values (a parameter exists once it is set).
		[SerializeField] private List<BoolParameter> m_Bools = new List<BoolParameter>();

		public void SetBool(string name, bool value) {
			BoolParameter p = m_Bools.Find(b => b.name == name);
			if (p == null) m_Bools.Add(new BoolParameter { name = name, value = value });
			else p.value = value;
		}
		public bool GetBool(string name) => m_Bools.Find(b => b.name == name)?.value ?? false;
		public AnimatorControllerParameter[] parameters =>
			m_Bools.Select(b => new AnimatorControllerParameter { name = b.name, type = AnimatorControllerParameterType.Bool }).ToArray();
	}

	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter {
		public string name { get; set; }
		public AnimatorControllerParameterType type { get; set; }
	}

	public class AnimationClip : Object {
		[SerializeField] private float m_Length;
		// Seconds; the host sets it as the imported clip would have it.
		public float length { get => m_Length; internal set => m_Length = value; }
	}
}
