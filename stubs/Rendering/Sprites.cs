// Stand-in for Unity's Sprite, SpriteRenderer and Material: what is shown, not drawn.
namespace UnityEngine {
	public sealed class Sprite : Object {
		private Sprite() { }

		// Nothing is drawn, so a sprite keeps nothing of its texture.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite();
	}

	public class SpriteRenderer : Component {
		[SerializeField] private Sprite shown;
		public Sprite sprite { get => shown; set => shown = value; }
	}

	public class Material : Object { }

	public static partial class EngineHost {
		// A named sprite asset (what an imported image gives).
		public static Sprite sprite(string name) {
			Sprite s = Sprite.Create(null, default, default, 0f);
			s.name = name;
			return s;
		}
	}
}
