/*
 * Moves a camera rig from input each frame. Start sets its pitch to 45 degrees, and Update pans it
 * along its own rotation, changes the camera's world height with the scroll wheel within a counted
 * step range, and turns it with q and e.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMovement : MonoBehaviour
{
    public float cameraspeedmovement;
    public int ScrollWheellimit;
    /// <summary>
    /// Never assigned here, so it stays 0 and is the floor for ScrollCount.
    /// </summary>
    int ScrollWheelminPush;
    public int ScrollCount;
    public int speedrotation;

    public CameraMovement()
    {
        this.cameraspeedmovement = 6f;
        this.ScrollWheellimit = 10;
        // With a start of 5, a limit of 10 and a floor of 0, five upward and five downward scroll
        // steps are allowed.
        this.ScrollCount = 5;
        this.speedrotation = 2;
    }

    public virtual void Start()
    {
        Vector3 angles = new Vector3(45, transform.eulerAngles.y, transform.eulerAngles.z);
        transform.eulerAngles = angles;
    }

    public virtual void Update()
    {
        if (Input.GetAxis("Horizontal") != 0)
            transform.localPosition = transform.localPosition + transform.localRotation * new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * cameraspeedmovement, 0, 0);
        // At the 45-degree pitch, the equal local y and z parts cancel vertically, so the rig
        // moves level at about 1.41 times the speed.
        if (Input.GetAxis("Vertical") != 0)
            transform.localPosition = transform.localPosition + transform.localRotation * new Vector3(0, Input.GetAxis("Vertical") * Time.deltaTime * cameraspeedmovement, Input.GetAxis("Vertical") * Time.deltaTime * cameraspeedmovement);
        // Each accepted frame counts one step, whatever the wheel amount.
        if (!(Input.GetAxis("Mouse ScrollWheel") <= 0) && ScrollCount >= ScrollWheelminPush && ScrollCount < ScrollWheellimit)
        {
            float heightUp = camera.transform.position.y + (this.cameraspeedmovement * Input.GetAxis("Mouse ScrollWheel"));
            Vector3 positionUp = camera.transform.position;
            positionUp.y = heightUp;
            camera.transform.position = positionUp;
            ScrollCount++;
        }
        if (!(Input.GetAxis("Mouse ScrollWheel") >= 0) && ScrollCount > ScrollWheelminPush && ScrollCount <= ScrollWheellimit)
        {
            float heightDown = camera.transform.position.y + (this.cameraspeedmovement * Input.GetAxis("Mouse ScrollWheel"));
            Vector3 positionDown = camera.transform.position;
            positionDown.y = heightDown;
            camera.transform.position = positionDown;
            ScrollCount--;
        }
        if (Input.GetKey("q"))
            transform.RotateAround(transform.localPosition, Vector3.up, -this.speedrotation);
        if (Input.GetKey("e"))
            transform.RotateAround(transform.localPosition, Vector3.up, this.speedrotation);
    }

    public virtual void Main()
    {
    }
}
