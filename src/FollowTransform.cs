/*
 * Each frame copies the target's world position onto this object, and also its forward direction
 * when faceForward is set. Update uses the transform cached in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    Transform thisTransform;

    public FollowTransform()
    {
    }

    public virtual void Start()
    {
        thisTransform = transform;
    }

    public virtual void Update()
    {
        thisTransform.position = targetTransform.position;
        if (faceForward)
            thisTransform.forward = targetTransform.forward;
    }

    public virtual void Main()
    {
    }
}
