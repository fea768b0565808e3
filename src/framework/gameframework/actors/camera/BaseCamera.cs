/*
 * Base for scene cameras: caches the required Camera, records its viewport rect and a scaled copy
 * at Awake, registers with the CameraManager at Start, and can render its target texture into a
 * new Texture2D.
 */
using framework.components;
using UnityEngine;

namespace framework.gameframework.actors.camera
{
    [RequireComponent( typeof(Camera) )]
    public abstract class BaseCamera : BaseMonoBehaviour
    {
        public static readonly int MAX_RENDERTARGET_WIDTH = 1920;
        public static readonly int MAX_RENDERTARGET_HEIGHT = 1080;

        [SerializeField, Range( 0.5f, 1.0f )] private float ViewportRenderScale = 1.0f;
        [SerializeField] private bool ForceViewportDownscale = false;

        //We cache our component
        private Camera _camera = null;
        //Store the viewport rect values
        private Rect original_viewport_rect;
        private Rect scaled_viewport_rect;

        #region Properties
        public Camera camera
        {
            get
            {
                // Fetched once and cached; RequireComponent keeps a Camera on the same object.
                if(_camera == null) _camera = GetComponent<Camera>();
                return _camera;
            }
        }

        public Rect OriginalViewportRect { get => original_viewport_rect; }
        public Rect ScaledViewportRect { get => scaled_viewport_rect; }

        public float RenderScale { get => ViewportRenderScale; }

        public bool ForceDownScale { get => ForceViewportDownscale; }
        #endregion

        #region Main
        protected virtual void Awake()
        {
            original_viewport_rect = camera.rect;
            // Only width and height are scaled, each capped by the constants; a full-screen rect
            // (0, 0, 1, 1) with RenderScale 0.75 gives (0, 0, 0.75, 0.75).
            scaled_viewport_rect.Set(
                    original_viewport_rect.x, 
                    original_viewport_rect.y, 
                    Mathf.Min( MAX_RENDERTARGET_WIDTH, original_viewport_rect.width * RenderScale ),
                    Mathf.Min( MAX_RENDERTARGET_HEIGHT, original_viewport_rect.height * RenderScale )
                ); //Let's make things that little less confusing
        }

        protected virtual void Start()
        {
            // Needs a CameraManager reachable through GamePlayStatics.get, which returns null when
            // no matching handle is found.
            GamePlayStatics.get<CameraManager>().add( this );
        }
        #endregion

        public Texture2D takeScreenshot()
        {
            // The active render texture is saved and restored afterwards; targetTexture must be
            // set, since its width and height are read.
            var cache_rt = RenderTexture.active;
            RenderTexture.active = camera.targetTexture;

            camera.Render();

            var image = new Texture2D(camera.targetTexture.width, camera.targetTexture.height);
            image.ReadPixels(new Rect(0, 0, camera.targetTexture.width, camera.targetTexture.height), 0, 0);
            // Apply uploads the pixels read from the active render texture into the new texture.
            image.Apply();

            RenderTexture.active = cache_rt;

            return image;
        }
    }
}
