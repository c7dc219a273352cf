/*
 * Each frame after updates, places this object on a circle around Target, Height above and
 * Distance out, at a yaw angle that keeps growing, and turns it to face Target.
 */
using UnityEngine;

namespace Assets.Scripts.Util
{
    /// <summary>
    /// Circles the main camera around Target after the finish line.
    /// </summary>
    public class SuccessCameraController : MonoBehaviour
    {
        public Transform Target;
        public float Distance = 8f;
        public float Height = 3f;
        public float Speed = 20f;

        private float _angle;

        public void Reset()
        {
            _angle = 0f;
        }

        private void LateUpdate()
        {
            if (Target == null) return;
            // Unscaled time keeps the orbit moving when the time scale is zero; Speed is in
            // degrees per second, so 20 makes a full circle in 18 seconds.
            _angle += Speed * Time.unscaledDeltaTime;
            var offset = Quaternion.Euler(0f, _angle, 0f) * new Vector3(0f, Height, -Distance);
            transform.position = Target.position + offset;
            transform.LookAt(Target.position);
        }
    }
}
