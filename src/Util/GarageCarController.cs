using UnityEngine;

namespace Assets.Scripts.Util
{
    /// <summary>
    /// Turns the garage's car holder slowly while AutoRotate is on.
    /// </summary>
    public class GarageCarController : MonoBehaviour
    {
        public bool AutoRotate = true;
        public float Speed = 10f;

        private void Update()
        {
            if (AutoRotate)
            {
                transform.eulerAngles += new Vector3(0f, Speed * Time.deltaTime, 0f);
            }
        }
    }
}
