// Stand-in for URP's 2D lights (Light2D, ShadowCaster2D): switched and shaped, nothing lit.
namespace UnityEngine.Experimental.Rendering.Universal {
	public sealed class Light2D : Behaviour {
		// Nothing dims a light here.
		public float intensity { get; } = 1f;
	}

	public class ShadowCaster2D : Behaviour {
		// The outline in local space; src reads this private field by reflection.
		[SerializeField] private Vector3[] m_ShapePath = unitSquare();
		private static Vector3[] unitSquare() => new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f) };

		// Set by the host (the shape drawn in the editor).
		internal Vector3[] shapePath { set => m_ShapePath = value; }
	}
}
