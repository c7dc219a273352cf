/*
 * Draws a small green arrow in the editor along the object's forward direction: a 0.2-long shaft
 * and two 0.2-long head strokes.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Gizmoos
{
    public class RoadConnectionGizmo : MonoBehaviour
    {
        #region Properties

        private float arrowHeadAngle = 30f;
        private float arrowHeadLength = 0.2f;

        #endregion

        #region Methods

        [UsedImplicitly]
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawRay(transform.position, transform.forward * arrowHeadLength);

            // Turning forward by 180±30 degrees in its own frame gives two directions pointing
            // back at 30 degrees on either side. Drawn from the shaft's tip, they form the head.
            var right = Quaternion.LookRotation(transform.forward) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * Vector3.forward;
            var left = Quaternion.LookRotation(transform.forward) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * Vector3.forward;
            Gizmos.DrawRay(transform.position + transform.forward * arrowHeadLength, right * arrowHeadLength);
            Gizmos.DrawRay(transform.position + transform.forward * arrowHeadLength, left * arrowHeadLength);
        }

        #endregion
    }
}
