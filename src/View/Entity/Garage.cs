/*
 * Holds the garage's car slot; Clear destroys every child of CarHolder, and Unity removes them at
 * the end of the frame.
 */
namespace Assets.Scripts.View.Entity
{
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class Garage : EventView
    {
        public Transform CarHolder;

        public void Clear()
        {
            foreach (Transform child in CarHolder)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
