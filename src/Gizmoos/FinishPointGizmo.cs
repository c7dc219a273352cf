/*
 * Draws a red 4×0×2 wire rectangle at the object's position in the editor; the zero height makes
 * it lie flat.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Gizmoos
{
    public class FinishPointGizmo : MonoBehaviour
    {
        #region Methods

        [UsedImplicitly]
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(transform.position, new Vector3(4, 0, 2));
        }

        #endregion
    }
}
