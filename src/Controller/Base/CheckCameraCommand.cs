/*
 * Sets which camera the UI canvas renders through. If a GarageCamera or RouteCamera object exists,
 * the canvas world camera is cleared; otherwise it is set to the Camera on LevelCamera. The checks
 * run in that order and stop at the first match.
 */
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Base
{
    public class CheckCameraCommand : EventCommand
    {
        [Inject] public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            var garageCam = GameObject.Find("GarageCamera");
            if (garageCam != null)
            {
                screenModel.Canvas.worldCamera = null;
                return;
            }

            var routeCam = GameObject.Find("RouteCamera");
            if (routeCam != null)
            {
                screenModel.Canvas.worldCamera = null;
                return;
            }
            
            var levelCam = GameObject.Find("LevelCamera");
            screenModel.Canvas.worldCamera = levelCam.GetComponent<Camera>();
        }
    }
}
