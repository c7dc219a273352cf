using UnityEngine;

namespace Assets.Scripts.Util
{
    /// <summary>
    /// Garage camera: Reset puts it back at the place it started from.
    /// </summary>
    public class GarageCameraController : MonoBehaviour
    {
        private Vector3 _position;
        private Quaternion _rotation;

        private void Awake()
        {
            _position = transform.position;
            _rotation = transform.rotation;
        }

        public void Reset()
        {
            transform.position = _position;
            transform.rotation = _rotation;
        }
    }
}
