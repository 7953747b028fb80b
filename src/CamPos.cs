/*
 * Moves a camera between four viewpoints and eases it toward the current one every frame.
 * ChangePos advances a counter from 1 to 4, picks the next target, renames the four axis objects
 * to suit the new view and turns the ExitText object to a new yaw. Update then lerps the camera's
 * local position toward that target. While soundfade is set, the SFX volume fades down during the
 * move and is restored once it reaches zero.
 */
using System;

[Serializable()]
public class CamPos : UnityEngine.MonoBehaviour {
    
    public UnityEngine.Transform cam;
    
    public UnityEngine.Vector3 pos_a;
    
    public UnityEngine.Vector3 target;
    
    public UnityEngine.GameObject AxisUp;
    
    public UnityEngine.GameObject AxisDown;
    
    public UnityEngine.GameObject AxisLeft;
    
    public UnityEngine.GameObject AxisRight;
    
    /// <summary>
    /// Index of the next view, 1 to 4. It starts at 1, so the first ChangePos goes to cp_b.
    /// </summary>
    private int i;
    
    public int ptype;
    
    public bool soundfade;
    
    private UnityEngine.GameObject SFX;
    
    public UnityEngine.Transform cp_b;
    
    public UnityEngine.Transform cp_c;
    
    public UnityEngine.Transform cp_d;
    
    public CamPos() {
        i = 1;
    }
    
    public virtual void Start() {
        SFX = UnityEngine.GameObject.Find("SFX");
        // The starting local position becomes the target for view four, so the cycle ends back
        // here.
        pos_a = cam.localPosition;
        target = pos_a;
    }
    
    public virtual void ChangePos() {
        var ang = 0;
        // Cycle by i: 1 goes to cp_b at yaw -90, 2 to cp_c at 0, 3 to cp_d at 180, 4 back to pos_a
        // at 90.
        if (i == 1) {
            target = cp_b.position;
            AxisRevers("down", "up", "right", "left");
            if (ptype == 0) {
                ang = -90;
            }
            else  {
                ang = -90;
            }
            stNameRot(ang);
        }
        else  {
            if (i == 2) {
                target = cp_c.position;
                AxisRevers("left", "right", "down", "up");
                if (ptype == 0) {
                    ang = 0;
                }
                else  {
                    ang = 0;
                }
                stNameRot(ang);
            }
            else  {
                if (i == 3) {
                    target = cp_d.position;
                    AxisRevers("right", "left", "up", "down");
                    if (ptype == 0) {
                        ang = 180;
                    }
                    else  {
                        ang = 180;
                    }
                    stNameRot(ang);
                }
                else  {
                    if (i == 4) {
                        target = pos_a;
                        AxisRevers("up", "down", "left", "right");
                        if (ptype == 0) {
                            ang = 90;
                        }
                        else  {
                            ang = 90;
                        }
                        stNameRot(ang);
                    }
                }
            }
        }
        // After view four, i reaches 5 and resets to 1, so repeated calls visit b, c, d, a and
        // then start over.
        ++i;
        if (i == 5) {
            i = 1;
        }
    }
    
    public virtual void Update() {
        // The positions themselves are compared, so the camera eases on until it stands on the
        // target, whatever its distance from the origin.
        if (cam.localPosition != target) {
            // Each frame covers deltaTime*2 of the remaining gap, about 3.3 percent at 60 fps, so
            // the camera slows as it nears the target.
            cam.localPosition = UnityEngine.Vector3.Lerp(cam.localPosition, target, UnityEngine.Time.deltaTime * 2);
            if (soundfade) {
                if ((SFX.GetComponent<UnityEngine.AudioSource>().volume > 0) && SFX.GetComponent<sfx_driver>().music) {
                    // Volume drops by 0.6 per second, so starting from 1 it reaches zero in about
                    // 1.7 seconds if the camera is still moving.
                    SFX.GetComponent<UnityEngine.AudioSource>().volume = SFX.GetComponent<UnityEngine.AudioSource>().volume - UnityEngine.Time.deltaTime * 0.6f;
                }
                else  {
                    // Reached once the volume is at zero or music is off. It switches the audio
                    // and sets the volume back to full.
                    soundfade = false;
                    SFX.GetComponent<sfx_driver>().AudioSwitch(true);
                    SFX.GetComponent<UnityEngine.AudioSource>().volume = 1;
                }
            }
        }
    }
    
    public virtual void stNameRot(int ang) {
        var t = UnityEngine.GameObject.Find("ExitText");
        // Only the Y angle is replaced; X and Z keep their current values.
        var r = new UnityEngine.Vector3(t.transform.eulerAngles.x, ang, t.transform.eulerAngles.z);
        t.transform.eulerAngles = r;
    }
    
    public virtual void AxisRevers(string up, string down, string left, string right) {
        // The objects are renamed rather than moved, so anything that reads these names sees
        // directions that match the turned view.
        AxisUp.name = up;
        AxisDown.name = down;
        AxisLeft.name = left;
        AxisRight.name = right;
    }
}
