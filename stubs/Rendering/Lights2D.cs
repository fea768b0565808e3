// Stand-in for URP's 2D lights (Light2D, ShadowCaster2D): switched and shaped, nothing lit.
namespace UnityEngine.Experimental.Rendering.Universal {
	public sealed class Light2D : Behaviour {
		[SerializeField] private float m_Intensity = 1f;
		public float intensity { get => m_Intensity; set => m_Intensity = value; }
	}

	public class ShadowCaster2D : Behaviour {
		// The outline in local space; src reads this private field by reflection.
		[SerializeField] private Vector3[] m_ShapePath = unitSquare();
		private static Vector3[] unitSquare() => new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f) };

		// Set by the host (the shape drawn in the editor); none gives the unit square.
		public Vector3[] shapePath { get => m_ShapePath; internal set => m_ShapePath = value == null || value.Length == 0 ? unitSquare() : value; }
	}
}
