/*
 * Turns this object in quarter-turn steps about its local Y axis while a collider tagged "marker"
 * sits in its trigger, and refuses the turn when probes find an obstacle. OnTriggerStay and
 * OnTriggerExit only set flags. Update reads the object's rounded yaw, the marker's local yaw and
 * langle's world yaw to pick one of sixteen cases. Each case either starts a turn by setting
 * target, c_type and en_rot, or, if blocked, nudges the marker by 30 units and plays a refusal
 * clip on the object named "lo". While en_rot holds, later frames ease the yaw toward target at a
 * speed gated by that object's animation time, and AudioPlay plays the turn sound. State is shared
 * with other classes through static fields of anirots, startwalk and tesmove.
 */
using System;

[Serializable]
public class swtosc : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Trigger-side object whose local yaw, rounded to 0, 90, 180 or 270, selects the case in
    /// Update. Its world position is shifted by 30 units along X or Z when a turn is blocked or a
    /// swltrip turn starts.
    /// </summary>
    public UnityEngine.Transform marker;

    /// <summary>
    /// Only its world yaw is read: each case requires it to sit 90 degrees past this object's
    /// rounded yaw, e.g. own yaw 0 needs langle at 90 and own yaw 270 needs it at 0.
    /// </summary>
    public UnityEngine.Transform langle;

    /// <summary>
    /// dot1 to dot6 are probe points used in pairs as capsule axes of radius 0.2 (dot1 to dot2,
    /// dot3 to dot4, dot5 to dot6); dot1 and dot3 also start the 50-unit downward raycasts that
    /// look for a collider tagged "hole".
    /// </summary>
    public UnityEngine.Transform dot1;

    public UnityEngine.Transform dot2;

    public UnityEngine.Transform dot3;

    public UnityEngine.Transform dot4;

    public UnityEngine.Transform dot5;

    public UnityEngine.Transform dot6;

    /// <summary>
    /// Raised by OnTriggerStay while a marker overlaps; Update clears it once the rounded yaw
    /// matches a quarter turn and the cases have been tried, or whenever anirots.ani_wait holds.
    /// </summary>
    public bool sw_open;

    /// <summary>
    /// True while a turn is in progress; the rotation stage at the end of Update runs on every
    /// frame it holds and clears it when the yaw reaches target.
    /// </summary>
    public bool en_rot;

    /// <summary>
    /// Yaw in degrees that the current turn moves toward; the cases only ever assign 0, 90, 180 or
    /// 270.
    /// </summary>
    public float target;

    /// <summary>
    /// Offset added to the current yaw before each rotation step; every turn-starting path sets it
    /// to 0.
    /// </summary>
    public float cory;

    /// <summary>
    /// Turn rate in degrees per second, rebuilt each frame of a turn from the animation time on
    /// "lo". It stays 0 until the clip passes its threshold, so the yaw holds still until then.
    /// </summary>
    public float speed;

    /// <summary>
    /// Lets the swltrip cases shift the marker only once per trigger stay: set true by the
    /// constructor and by OnTriggerExit, cleared when the shift is made.
    /// </summary>
    public bool first;

    /// <summary>
    /// Receives the result of the downward raycasts so the tag of the collider that was hit can be
    /// checked.
    /// </summary>
    public UnityEngine.RaycastHit hit;

    /// <summary>
    /// Yaw produced by the last MoveTowardsAngle step; compared with target to decide when the turn
    /// ends.
    /// </summary>
    private float angle;

    /// <summary>
    /// Object named "SFX", looked up in Awake; AudioPlay reads its sfx_driver component.
    /// </summary>
    public UnityEngine.GameObject SFX;

    /// <summary>
    /// Sound latch: set true each time a case is evaluated and cleared after AudioPlay makes its
    /// call.
    /// </summary>
    public bool play;

    public swtosc()
    {
        // Both latches start open, so the first swltrip turn may shift the marker and the first
        // turn may play its sound.
        first = true;
        play = true;
    }

    /// <summary>
    /// GameObject.Find returns null when no active object has this name; AudioPlay would then throw
    /// when it calls GetComponent on SFX.
    /// </summary>
    public virtual void Awake()
    {
        SFX = UnityEngine.GameObject.Find("SFX");
    }

    /// <summary>
    /// Unity calls this on each physics step the collider stays inside the trigger, so sw_open is
    /// raised again after Update clears it, and the case is re-evaluated for as long as the marker
    /// remains.
    /// </summary>
    public virtual void OnTriggerStay(UnityEngine.Collider other)
    {
        switch (other.gameObject.tag)
        {
            case "marker":
                sw_open = true;
                break;
        }
    }

    /// <summary>
    /// Leaving the trigger cancels any pending evaluation and re-arms the one-time marker shift for
    /// the next stay. A turn already under way keeps running because en_rot is not touched here.
    /// </summary>
    public virtual void OnTriggerExit(UnityEngine.Collider other)
    {
        switch (other.gameObject.tag)
        {
            case "marker":
                sw_open = false;
                first = true;
                break;
        }
    }

    /// <summary>
    /// The rotation stage calls this on every frame after the animation threshold; the play latch
    /// limits those calls to one SFX_player call until an evaluation re-arms it. The driver's own
    /// switched value is passed back to it.
    /// </summary>
    public virtual void AudioPlay()
    {
        if (play)
        {
            sfx_driver sScript;
            sScript = (sfx_driver)SFX.GetComponent(typeof(sfx_driver));
            sScript.SFX_player(sScript.switched);
            play = false;
        }
    }

    /// <summary>
    /// Works in two stages each frame: a case evaluation when sw_open is set, then a rotation step
    /// when en_rot is set. A turn started by the first stage is already handled by the second stage
    /// in the same frame.
    /// </summary>
    public virtual void Update()
    {
        // While anirots.ani_wait holds, any pending request and any turn in progress are dropped;
        // the yaw stays wherever the last step left it.
        if (anirots.ani_wait)
        {
            sw_open = false;
            en_rot = false;
        }
        if (sw_open && !anirots.ani_wait)
        {
            UnityEngine.GameObject lo;
            // "lo" is used here only in the blocked paths, to cross-fade to its "no1" or "no3"
            // clip.
            lo = UnityEngine.GameObject.Find("lo");
            float ang;
            // Rounding snaps small float error to a whole degree so the equality tests below work,
            // e.g. 89.9996 becomes 90. A yaw between quarter turns, as during a turn, matches no
            // branch and leaves sw_open set; a yaw that rounds to 360 matches none either.
            ang = UnityEngine.Mathf.Round(transform.localEulerAngles.y);
            if (ang == 0)
            {
                // Each evaluation re-arms the sound latch for the turn it may start.
                play = true;
                if (sw_open)
                {
                    // All four yaw branches share one shape: langle must sit 90 degrees past this
                    // object's yaw, and the marker's yaw picks the turn. Here marker yaws of 90
                    // and 0 start "swstrip" turns to 90 and 270, while 270 and 180 start "swltrip"
                    // turns to 270 and 90. With the marker or langle at any other yaw nothing
                    // starts, and sw_open is still cleared below.
                    if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 90 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 90)
                    {
                        // Blocked when either capsule of radius 0.2 overlaps a collider on the
                        // default raycast layers. swstrip cases test two capsules; swltrip cases
                        // test one capsule and a hole below.
                        if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f))
                        {
                            en_rot = false;
                            // startwalk.unblock limits the shift to once: the first blocked
                            // evaluation moves the marker 30 units along the axis that matches its
                            // yaw (X for 90 and 270, Z for 0 and 180), then sets the flag, so
                            // repeated stays do not move it further while the flag stays set.
                            if (!startwalk.unblock)
                            {
                                UnityEngine.Vector3 pos = marker.position;
                                pos.x = pos.x - 30;
                                marker.position = pos;
                            }
                            startwalk.unblock = true;
                            tesmove.itstop = false;
                            // Blocked swstrip cases cross-fade "lo" to "no3" and blocked swltrip
                            // cases to "no1"; en_rot was cleared above, so no turn runs.
                            lo.animation.CrossFade("no3");
                        }
                        else
                        {
                            // Starting a turn: with own yaw 0, langle at 90 and the marker at 90,
                            // the target becomes 90. tesmove.c_type names the turn so the rotation
                            // stage knows which clip on "lo" to time it against.
                            cory = 0;
                            target = 90;
                            tesmove.c_type = "swstrip";
                            en_rot = true;
                            tesmove.swblock = false;
                        }
                    }
                    else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 270 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 90)
                    {
                        // && binds tighter than ||, so this reads capsule || (raycast && tag is
                        // "hole"). The tag is only read when the ray hit, so hit.collider is set
                        // then; a ray that hits a collider with another tag does not block.
                        if (UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.Raycast(dot1.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                        {
                            en_rot = false;
                            if (!startwalk.unblock)
                            {
                                UnityEngine.Vector3 pos = marker.position;
                                pos.x = pos.x + 30;
                                marker.position = pos;
                            }
                            startwalk.unblock = true;
                            tesmove.itstop = false;
                            lo.animation.CrossFade("no1");
                        }
                        else
                        {
                            cory = 0;
                            target = 270;
                            tesmove.c_type = "swltrip";
                            // The stay event keeps re-running this case while the yaw is still 0
                            // and the turn waits for the animation threshold; first makes the
                            // 30-unit shift happen only on the first pass.
                            if (first)
                            {
                                first = false;
                                UnityEngine.Vector3 pos = marker.position;
                                pos.x = pos.x - 30;
                                marker.position = pos;
                            }
                            en_rot = true;
                            tesmove.swblock = false;
                        }
                    }
                    else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 0 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 90)
                    {
                        if (UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f))
                        {
                            en_rot = false;
                            if (!startwalk.unblock)
                            {
                                UnityEngine.Vector3 pos = marker.position;
                                pos.z = pos.z - 30;
                                marker.position = pos;
                            }
                            startwalk.unblock = true;
                            tesmove.itstop = false;
                            lo.animation.CrossFade("no3");
                        }
                        else
                        {
                            cory = 0;
                            target = 270;
                            tesmove.c_type = "swstrip";
                            en_rot = true;
                            tesmove.swblock = false;
                        }
                    }
                    else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 180 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 90)
                    {
                        if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.Raycast(dot3.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                        {
                            en_rot = false;
                            if (!startwalk.unblock)
                            {
                                UnityEngine.Vector3 pos = marker.position;
                                pos.z = pos.z + 30;
                                marker.position = pos;
                            }
                            startwalk.unblock = true;
                            tesmove.itstop = false;
                            lo.animation.CrossFade("no1");
                        }
                        else
                        {
                            cory = 0;
                            target = 90;
                            tesmove.c_type = "swltrip";
                            if (first)
                            {
                                first = false;
                                UnityEngine.Vector3 pos = marker.position;
                                pos.z = pos.z - 30;
                                marker.position = pos;
                            }
                            en_rot = true;
                            tesmove.swblock = false;
                        }
                    }
                    // Cleared after the cases have been tried, so another stay event is needed
                    // before the next evaluation.
                    sw_open = false;
                }
            }
            else if (ang == 90)
            {
                play = true;
                // Own yaw 90 needs langle at 180; marker 180 and 90 start swstrip turns to 180 and
                // 0, marker 0 and 270 start swltrip turns to 0 and 180.
                if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 180 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 180)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f))
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z + 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no3");
                    }
                    else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swstrip";
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 0 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 180)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.Raycast(dot1.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z - 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no1");
                    }
                    else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swltrip";
                        if (first)
                        {
                            first = false;
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z + 30;
                            marker.position = pos;
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 270 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 180)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.Raycast(dot3.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x + 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no1");
                    }
                    else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swltrip";
                        if (first)
                        {
                            first = false;
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x - 30;
                            marker.position = pos;
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 90 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 180)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f))
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x - 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no3");
                    }
                    else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swstrip";
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                sw_open = false;
            }
            else if (ang == 180)
            {
                play = true;
                // Own yaw 180 needs langle at 270; marker 270 and 180 start swstrip turns to 270
                // and 90, marker 90 and 0 start swltrip turns to 90 and 270.
                if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 270 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 270)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f))
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x + 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no3");
                    }
                    else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swstrip";
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 90 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 270)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.Raycast(dot1.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x - 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no1");
                    }
                    else
                    {
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swltrip";
                        if (first)
                        {
                            first = false;
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x + 30;
                            marker.position = pos;
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 0 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 270)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.Raycast(dot3.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z - 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no1");
                    }
                    else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swltrip";
                        if (first)
                        {
                            first = false;
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z + 30;
                            marker.position = pos;
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 180 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 270)
                {
                    // Same two capsules as the other swstrip blocks of this kind, tested in the
                    // other order; || stops at the first overlap, so the order does not change the
                    // outcome.
                    if (UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f))
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z + 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no3");
                    }
                    else
                    {
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swstrip";
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                sw_open = false;
            }
            else if (ang == 270)
            {
                play = true;
                // Own yaw 270 needs langle at 0, since 270 plus 90 wraps to 0; marker 0 and 270
                // start swstrip turns to 0 and 180, marker 180 and 90 start swltrip turns to 180
                // and 0.
                if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 0 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 0)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f))
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z - 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no3");
                    }
                    else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swstrip";
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 180 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 0)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.Raycast(dot1.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z + 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no1");
                    }
                    else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swltrip";
                        if (first)
                        {
                            first = false;
                            UnityEngine.Vector3 pos = marker.position;
                            pos.z = pos.z - 30;
                            marker.position = pos;
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 90 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 0)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || UnityEngine.Physics.Raycast(dot3.position, UnityEngine.Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x - 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no1");
                    }
                    else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swltrip";
                        if (first)
                        {
                            first = false;
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x + 30;
                            marker.position = pos;
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                else if (UnityEngine.Mathf.Round(marker.localEulerAngles.y) == 270 && UnityEngine.Mathf.Round(langle.eulerAngles.y) == 0)
                {
                    if (UnityEngine.Physics.CheckCapsule(dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot5.position, dot6.position, 0.2f))
                    {
                        en_rot = false;
                        if (!startwalk.unblock)
                        {
                            UnityEngine.Vector3 pos = marker.position;
                            pos.x = pos.x + 30;
                            marker.position = pos;
                        }
                        startwalk.unblock = true;
                        tesmove.itstop = false;
                        lo.animation.CrossFade("no3");
                    }
                    else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swstrip";
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }
                sw_open = false;
            }
        }
        // Rotation stage: runs on every frame of a turn whether or not the marker is still inside
        // the trigger.
        if (en_rot)
        {
            // Speed is rebuilt each frame; an unknown c_type, or an animation time below its
            // threshold, leaves it at 0 and the step below does not move the yaw.
            speed = 0;
            UnityEngine.GameObject lo;
            lo = UnityEngine.GameObject.Find("lo");
            switch (tesmove.c_type)
            {
                case "swstrip":
                    // swstrip turns wait for the "swsr" clip on "lo" to pass 0.34 of its length,
                    // then move at 100 degrees per second until 0.4 and at 500 after that.
                    if (lo.animation["swsr"].normalizedTime > 0.34f)
                    {
                        AudioPlay();
                        if (lo.animation["swsr"].normalizedTime >= 0.34f && lo.animation["swsr"].normalizedTime < 0.4f)
                            speed = 100f;
                        else
                            if (lo.animation["swsr"].normalizedTime > 0.4f)
                                speed = 500f;
                    }
                    break;
                case "swltrip":
                    // swltrip turns wait for the "swsl" clip to pass 0.08 of its length, then move
                    // at a steady 200 degrees per second.
                    if (lo.animation["swsl"].normalizedTime > 0.08f)
                    {
                        AudioPlay();
                        speed = 200f;
                    }
                    break;
            }
            // MoveTowardsAngle goes the shorter way around the circle by at most speed times
            // deltaTime. At 500 degrees per second and a 0.02 s frame each step is 10 degrees, so
            // a 90-degree turn takes nine such frames; from 0 toward 270 the first step gives -10.
            angle = UnityEngine.Mathf.MoveTowardsAngle(transform.localEulerAngles.y + cory, target, speed * UnityEngine.Time.deltaTime);
            // Pitch is pinned at 270 and roll at 0 on every step, so only the yaw changes from
            // frame to frame.
            transform.localEulerAngles = new UnityEngine.Vector3(270, angle, 0);
            // The turn ends once the step lands on target (a yaw read back near 360 would miss a
            // target of 0). Until then en_rot keeps this block running every frame, independent
            // of the trigger.
            if (UnityEngine.Mathf.Approximately(angle, target))
                en_rot = false;
        }
    }
}
