// Stand-in for Unity's Camera, Texture, Texture2D, RenderTexture and Gizmos: nothing is drawn; an
// orthographic camera maps world points to screen pixels, textures keep their sizes.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		[SerializeField] private float orthographic_size = 5f;
		[SerializeField] private RenderTexture target_texture;

		public Rect rect { get; } = new Rect(0f, 0f, 1f, 1f);
		// Kept only: WorldToScreenPoint maps orthographically whatever it says (a 2D project's camera).
		public bool orthographic { get; set; }
		// Half the view height in world units.
		public float orthographicSize { get => orthographic_size; set => orthographic_size = value; }
		public RenderTexture targetTexture { get => target_texture; set => target_texture = value; }

		// Pixels from the bottom left of the target texture, or of the Screen when there is none (rect
		// is all of it); the camera's position lands on the centre; z is the depth.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float w = target_texture != null ? target_texture.width : Screen.width, h = target_texture != null ? target_texture.height : Screen.height;
			float half_h = orthographic_size, half_w = half_h * (w / h);
			return new Vector3(w / 2f + p.x / half_w * w / 2f, h / 2f + p.y / half_h * h / 2f, p.z);
		}

		public void Render() { }
	}

	public class Texture : Object {
		public int width { get; private protected set; }
		public int height { get; private protected set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		// Copies from the active RenderTexture (the screen when none): no pixels exist here, the
		// areas are only checked.
		public void ReadPixels(Rect source, int destX, int destY) {
			RenderTexture from = RenderTexture.active;
			int w = from != null ? from.width : Screen.width, h = from != null ? from.height : Screen.height;
			if (source.xMin < 0 || source.yMin < 0 || source.xMax > w || source.yMax > h || destX < 0 || destY < 0 || destX + source.width > width || destY + source.height > height)
				Debug.LogError("ReadPixels: the area lies outside the source or the texture");
		}
		public void Apply() { }
	}

	public class RenderTexture : Texture {
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
	}

	public static class Gizmos {
		public static Color color { get; set; } = Color.white;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
