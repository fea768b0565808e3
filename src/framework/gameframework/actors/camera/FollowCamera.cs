/*
 * Keeps a camera trailing a target component at a fixed distance along the camera's own forward
 * direction. Each LateUpdate moves a focus point toward the target, letting it lag within
 * FocusRadius and easing it back at a rate set by FocusCentering. The camera is then placed behind
 * that point without changing its rotation.
 */
using UnityEngine;

namespace framework.gameframework.actors.camera
{
    public abstract class FollowCamera<T> : BaseCamera where T : Component
    {
        [SerializeField, Range(1, 20)] 
        private float FocusDistance = 5.0f;
        
        [SerializeField, Min(0)]
        private float FocusRadius = 1.0f;
        
        [SerializeField, Range(0, 1)]
        private float FocusCentering = 0.75f;

        public T? Focus { get; set; }
        
        private Vector3 focus_point;


        protected override void Start()
        {
            base.Start();

            if (Focus == null)
            {
                return;
            }
            
            var focus_position = Focus.transform.position;
            transform.LookAt(focus_position);
            
            focus_point = focus_position;
        }
        
        protected virtual void LateUpdate()
        {
            if (Focus == null)
            {
                return;
            }
            
            updateFocusPoint();
            
            var direction = transform.forward;
            transform.localPosition = focus_point - direction * FocusDistance;
        }

        private void updateFocusPoint()
        {
            var target_position = Focus.transform.position;
            
            /// Apply FocusRadius if adequatly bigger than 0.0f
            if (FocusRadius > 0f)
            {
                var distance = Vector3.Distance(target_position, focus_point);
                var t = 1.0f;
                
                if (distance > 0.01f && FocusCentering > 0f)
                {
                    // Fraction of the old offset kept this frame: with centering 0.75, one second
                    // leaves 0.25 and a 16 ms frame keeps about 0.978; unscaled time keeps easing
                    // unaffected by the time scale.
                    t = Mathf.Pow(1.0f - FocusCentering, Time.unscaledDeltaTime);
                }
                
                if (distance > FocusRadius)
                {
                    // Caps the lag: radius 1 and distance 4 give t = 0.25, which leaves the focus
                    // point exactly 1 unit from the target.
                    t = Mathf.Min(t, FocusRadius / distance);
                }

                // t weights the old focus point: 0 snaps to the target and 1 keeps the point where
                // it was.
                focus_point = Vector3.Lerp(target_position , focus_point , t);
            }
            else
            {
                focus_point = target_position;
            }
        }
    }
}
