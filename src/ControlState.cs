/*
 * Enumerates seven serializable named states, from waiting for a first touch onward.
 */
using System;

[Serializable]
public enum ControlState
{
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers
}
