/*
 * Draws a wire sphere at the object's position in the editor, with its color and radius set per
 * instance through the public fields.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Gizmoos
{
    public class RampGizmo : MonoBehaviour
    {
        #region Properties

        public Color color = Color.red;
        public float size = 2f;

        #endregion

        #region Methods

        [UsedImplicitly]
        private void OnDrawGizmos()
        {
            Gizmos.color = color;
            Gizmos.DrawWireSphere(transform.position, size);
        }

        #endregion
    }
}
