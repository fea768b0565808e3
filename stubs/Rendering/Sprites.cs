// Stand-in for Unity's Sprite, Renderer, SpriteRenderer and Material: what is shown, not drawn.
namespace UnityEngine {
	public sealed class Sprite : Object {
		[SerializeField] private Texture2D m_Texture;
		[SerializeField] private Rect m_Rect;
		[SerializeField] private Vector2 m_Pivot; // in pixels from the rect's corner, as Unity's
		[SerializeField] private float m_PixelsPerUnit;
		private Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = Vector2.Scale(pivot, rect.size), m_PixelsPerUnit = pixelsPerUnit };
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer {
		[SerializeField] private Sprite m_Sprite;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
	}

	public class Material : Object {
		internal Material() { }
	}

	public static partial class EngineHost {
		// A named sprite asset over a texture of its own (what an imported image gives).
		public static Sprite sprite(string name, int width = 32, int height = 32) {
			Sprite s = Sprite.Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}
	}
}
