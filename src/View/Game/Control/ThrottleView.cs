/*
 * A UI pedal that tracks whether a pointer is holding it and animates a pedal transform to match.
 * Pointer down sets State true, and pointer up or exit sets it false. Each real change dispatches
 * Forward with the new bool, and repeated events that change nothing are ignored. Update eases
 * Pedal toward the configured angle or back to zero.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control
{
public class ThrottleView : EventView, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public Transform Pedal;

    public bool State { get; protected set; }

    /// <summary>
    /// The pressed pose: a rotation of GameConfig.PedalAngle about the X axis.
    /// </summary>
    private readonly Vector3 _rotateVector = new Vector3(GameConfig.PedalAngle, 0);

    [UsedImplicitly]
    private void Update()
    {
        // The lerp factor is timeScale times the speed each frame, not scaled by frame time, so at
        // timeScale 0 the pedal freezes, and a factor of 1 or more snaps it to the target at once.
        Pedal.localEulerAngles = Vector3.Lerp(Pedal.localEulerAngles, (State) ? _rotateVector : Vector3.zero, Time.timeScale*GameConfig.PedalRotateSpeed);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (State)
        {
            return;
        }

        State = true;
        dispatcher.Dispatch(GameEvent.Forward, State);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!State)
        {
            return;
        }

        State = false;
        dispatcher.Dispatch(GameEvent.Forward, State);
    }

    /// <summary>
    /// Dragging off the pedal counts as a release, so the throttle does not stay on after the
    /// pointer leaves.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (State)
        {
            OnPointerUp(eventData);
        }
    }
}
}
