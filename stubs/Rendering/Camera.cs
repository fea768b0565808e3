// Stand-in for Unity's Camera, Texture, Texture2D, RenderTexture and Gizmos: nothing is drawn; a
// camera maps world points to screen pixels, textures keep their sizes.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		[SerializeField] private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		[SerializeField] private bool m_Orthographic = true; // a 2D project's camera
		[SerializeField] private float m_OrthographicSize = 5f;
		[SerializeField] private float m_FieldOfView = 60f;
		[SerializeField] private RenderTexture m_TargetTexture;
		private float aspect_set; // 0: the pixel rect's width / height, as Unity until aspect is set

		public Rect rect { get => m_Rect; set => m_Rect = value; }
		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		// Half the view height in world units.
		public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
		public RenderTexture targetTexture { get => m_TargetTexture; set => m_TargetTexture = value; }
		public float aspect { get => aspect_set > 0f ? aspect_set : pixelRect.width / pixelRect.height; set => aspect_set = value; }

		// rect in pixels of the target texture, or of the Screen when there is none.
		public Rect pixelRect {
			get {
				float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width, h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
				return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h);
			}
		}

		// Half the view height at depth z in front of the camera.
		private float halfHeight(float z) => m_Orthographic ? m_OrthographicSize : z * Mathf.Tan(m_FieldOfView * Mathf.Deg2Rad / 2f);

		// Pixels from the bottom left; the camera's position lands on the rect's centre; z is the depth.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect r = pixelRect;
			float h = halfHeight(p.z), w = h * aspect;
			return new Vector3(r.center.x + p.x / w * r.width / 2f, r.center.y + p.y / h * r.height / 2f, p.z);
		}

		public void Render() { }
	}

	public class Texture : Object {
		[SerializeField] private int m_Width, m_Height;
		public virtual int width { get => m_Width; set => m_Width = value; }
		public virtual int height { get => m_Height; set => m_Height = value; }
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
				Debug.LogError("Trying to read pixels out of bounds");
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
