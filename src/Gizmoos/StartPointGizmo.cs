/*
 * Draws a green editor marker: a flat 4×0×2 wire rectangle at the object's position and a
 * two-stroke arrowhead pointing along its forward direction.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Gizmoos
{
    public class StartPointGizmo : MonoBehaviour
    {
        #region Methods

        [UsedImplicitly]
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireCube(transform.position, new Vector3(4, 0, 2));
            var positon = transform.position;
            // The arrowhead tip sits one unit ahead along forward and 0.4 back on world z. Its two
            // 1.4-long strokes are forward turned 180±30 degrees in that direction's frame, so
            // they trail back from the tip.
            positon.z -= .4f;
            var direction = transform.forward;
            var length = 1.4f;
            var arrowHeadAngle = 30f;

            var right = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * Vector3.forward;
            var left = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * Vector3.forward;
            Gizmos.DrawRay(positon + direction, right * length);
            Gizmos.DrawRay(positon + direction, left * length);
        }

        #endregion
    }
}
