/*
 * Turns this object's local yaw in 90-degree steps while a collider tagged "marker" sits in its
 * trigger. The trigger callbacks raise sw_open; Update then reads its own rounded yaw, the
 * marker's rounded yaw and startwalk.hcname, probes around the dot points for obstacles or a
 * "hole" below, and either starts a turn by setting target, tesmove.c_type and en_rot, or refuses
 * it by playing a "no" animation on "lo". While en_rot is set, the turn speed follows the
 * normalized time of lo's swsr or swsl animation, the switch sound plays once, and the yaw steps
 * toward target. State is shared through static fields of anirots, startwalk and tesmove.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class swtsc : MonoBehaviour
{
    /// <summary>
    /// Its rounded local yaw (0, 90, 180 or 270) selects the case in Update, and its position is
    /// nudged 30 units along x or z when a turn starts or is refused.
    /// </summary>
    public Transform marker;
    public Transform langle;
    /// <summary>
    /// dot1 to dot5 are probe points: spheres of radius 0.2 are tested at single dots, capsules of
    /// the same radius between pairs of dots, and rays cast 50 units straight down from one dot
    /// look for a collider tagged "hole".
    /// </summary>
    public Transform dot1;
    public Transform dot2;
    public Transform dot3;
    public Transform dot4;
    public Transform dot5;
    /// <summary>
    /// Raised by OnTriggerStay for a "marker" collider; cleared on trigger exit, whenever
    /// anirots.ani_wait is set, and after Update has run a facing block.
    /// </summary>
    public bool sw_open;
    /// <summary>
    /// While true, each Update steps the yaw toward target; cleared when a turn is refused or the
    /// target is reached.
    /// </summary>
    public bool en_rot;
    /// <summary>
    /// Heading in degrees for the current turn; every assignment in Update is 0, 90, 180 or 270.
    /// </summary>
    public float target;
    /// <summary>
    /// Offset added to the current yaw before stepping; every path that starts a turn sets it to 0.
    /// </summary>
    public float cory;
    /// <summary>
    /// Turn rate in degrees per second, reset to 0 on every turning frame and raised only once the
    /// lo animation is past its threshold.
    /// </summary>
    public float speed;
    /// <summary>
    /// One-shot guard for the marker nudge on a started turn; re-armed by OnTriggerExit.
    /// </summary>
    public bool first=true;
    /// <summary>
    /// Filled by the downward raycasts; its collider is read only when the raycast reported a hit.
    /// </summary>
    public RaycastHit hit;
    /// <summary>
    /// Yaw produced by the last MoveTowardsAngle step, compared against target to detect arrival.
    /// </summary>
    private float angle;
    /// <summary>
    /// Set in Awake by name lookup; AudioPlay needs it to carry an sfx_driver component.
    /// </summary>
    public GameObject SFX;
    /// <summary>
    /// Lets AudioPlay fire once per turn; Update re-arms it whenever a facing block runs.
    /// </summary>
    public bool play = true;

    /// <summary>
    /// Runs before any Update, so SFX is set by the time a turn calls AudioPlay. If no active
    /// object is named "SFX", the field stays null.
    /// </summary>
    public virtual void Awake()
    {
        SFX = GameObject.Find("SFX");
    }

    /// <summary>
    /// Plays the switched clip through the sfx_driver, then clears play, so the per-frame calls
    /// made during a turn produce the sound only once until Update re-arms it.
    /// </summary>
    public virtual void AudioPlay()
    {
        if(play)
        {
            sfx_driver SFX_script = (sfx_driver)(SFX.GetComponent(typeof(sfx_driver)));
            // switched is read from the same component and passed back to its own SFX_player.
            SFX_script.SFX_player(SFX_script.switched);
            play = false;
        }
    }

    /// <summary>
    /// Called on each physics step while another collider overlaps this trigger, so sw_open is
    /// raised again on every step the marker stays inside, even after Update cleared it.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "marker") sw_open = true;
    }

    /// <summary>
    /// Leaving the trigger cancels a pending request and re-arms first, so the next started turn
    /// may nudge the marker again.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "marker")
        {
            sw_open = false;
            first = true;
        }
    }

    /// <summary>
    /// Two phases per frame: a decision phase that runs only when a request is pending, and a
    /// turning phase that runs whenever en_rot is set, even while anirots.ani_wait blocks new
    /// decisions.
    /// </summary>
    public virtual void Update()
    {
        // A pending request is dropped rather than deferred while ani_wait is set; it returns only
        // if OnTriggerStay raises sw_open again.
        if(anirots.ani_wait) sw_open = false;
        if(sw_open && !anirots.ani_wait)
        {
            // lo is looked up by name here and again in the turning phase; its Animation component
            // receives the refusal crossfades and supplies the timing of the turn.
            GameObject lo = GameObject.Find("lo");
            // Rounding lets a yaw of 89.7 count as 90. Mid-turn, for example at 45, none of the
            // four blocks below match, sw_open stays set and the decision is retried next frame.
            float ang = Mathf.Round(transform.localEulerAngles.y);
            // The block picks a case from the marker's rounded yaw and startwalk.hcname; if no
            // case matches, only play and sw_open change. Each case either refuses or starts a
            // turn.
            if(ang == 0)
            {
                play = true;
                // With col1 the new heading equals the marker's heading, here 90.
                if(Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col1")
                {
                    // && binds tighter than ||, so the turn is refused if the sphere at dot1 or
                    // the capsule from dot3 to dot4 touches any collider, or if the ray down from
                    // dot1 hits within 50 units and that collider is tagged "hole".
                    // Short-circuiting keeps hit from being read after a miss.
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot1.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        // Refusal: no rotation, the marker is pushed 30 units along x in the
                        // direction opposite to the nudge a started turn would give, and lo plays
                        // no1.
                        en_rot = false;
                        // The unblock test lets repeated refusals while the trigger is held move
                        // the marker only once, until startwalk.unblock is set back to false
                        // elsewhere.
                        if(!startwalk.unblock) marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        // Starting a turn: target and c_type are set before en_rot, because the
                        // turning phase reads c_type in this same frame to choose the animation
                        // and speed.
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swltrip";
                        // The nudge happens once per stay in the trigger, even if the decision
                        // runs again before OnTriggerExit re-arms first.
                        if(first)
                        {
                           first = false;
                           marker.position = new Vector3(marker.position.x + 30,marker.position.y, marker.position.z);
                        }
                        en_rot=true;
                        // Every started turn clears tesmove.swblock; refusals leave it unchanged.
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col1")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot2.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                           first = false;
                           marker.position = new Vector3(marker.position.x - 30,marker.position.y, marker.position.z);
                        }
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot3.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        // Refusal here pushes the marker +30 along z, the opposite of the
                        // started-turn nudge below.
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        }
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        startwalk.unblock = true;
                        // no3 is the refusal animation for every swstrip case; the swltrip cases
                        // use no1.
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot5.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }
                // Clearing sw_open makes this decision run once per trigger report; the next
                // OnTriggerStay can raise it again.
                sw_open = false;
            }
            // Same table as the ang == 0 block, with every heading and target rotated by 90 degrees.
            // The same-collider pairs keep the same dots and the same nudge sizes.
            if(ang == 90)
            {
                play = true;
                // Example of the rotated table: col1 with the marker at 180 targets 180 and nudges
                // along z, where the ang == 0 version nudged along x.
                if(Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col1")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot1.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col1")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot2.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        }
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot3.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        }
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot5.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }
                // As in every block, sw_open is cleared whether or not a case matched.
                sw_open = false;
            }
            // Same table rotated by 180 degrees from the ang == 0 block.
            if(ang == 180)
            {
                play = true;
                // col1 with the marker at 270 targets 270; refusal nudges x by +30 and a started
                // turn by -30.
                if(Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col1")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot1.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col1")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot2.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot3.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot5.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 90;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 270;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }
                sw_open = false;
            }
            // Same table rotated by 270 degrees from the ang == 0 block.
            if(ang == 270)
            {
                play = true;
                // col1 with the marker at 0 targets 0, so MoveTowardsAngle turns the yaw from 270
                // up through 360 rather than back down.
                if(Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col1")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot1.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col1")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot2.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z + 30);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x, marker.position.y, marker.position.z - 30);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot2.position, 0.2f) || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f) || Physics.Raycast(dot3.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        }
                        en_rot = true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col2")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f) || Physics.CheckCapsule(dot4.position, dot5.position, 0.2f) || Physics.Raycast(dot5.position, Vector3.down, out hit, 50) && hit.collider.tag == "hole")
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x - 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no1");
                    }else
                    {
                        cory = 0;
                        target = 180;
                        tesmove.c_type = "swltrip";
                        if(first)
                        {
                            first = false;
                            marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        }
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }else if(Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col3")
                {
                    if(Physics.CheckSphere(dot1.position, 0.2f)
                    || Physics.CheckSphere(dot2.position, 0.2f)
                    || Physics.CheckCapsule(dot3.position, dot4.position, 0.2f))
                    {
                        en_rot = false;
                        if(startwalk.unblock == false) marker.position = new Vector3(marker.position.x + 30, marker.position.y, marker.position.z);
                        startwalk.unblock = true;
                        lo.animation.CrossFade("no3");
                    }else
                    {
                        cory = 0;
                        target = 0;
                        tesmove.c_type = "swstrip";
                        en_rot=true;
                        tesmove.swblock = false;
                    }
                }
                sw_open = false;
            }
        }
        // Turning phase: runs every frame while en_rot is set, including frames in which no
        // decision ran.
        if(en_rot)
        {
            // speed starts at 0 on each frame, so the yaw holds still until lo's animation passes
            // the threshold for the current c_type.
            speed = 0;
            GameObject lo = GameObject.Find("lo");
			// swstrip reads the swsr animation state: no motion before 0.34 of its normalized
			// time, 100 degrees per second up to 0.4, then 500.
			if(tesmove.c_type == "swstrip")
			{
                // The sound starts with the motion; AudioPlay is called on every frame past 0.34
                // but plays only once.
                if (lo.animation["swsr"].normalizedTime > 0.34f)
                {
                    AudioPlay();
				    if(lo.animation["swsr"].normalizedTime >= 0.34f && lo.animation["swsr"].normalizedTime < 0.4f)
				    {
					   // At a 0.02 second frame this is 2 degrees per frame.
					   speed = 100f;
				    }else if(lo.animation["swsr"].normalizedTime > 0.4f)
				    {
					   // At a 0.02 second frame this is 10 degrees per frame.
					   speed = 500f;
				    }
                }
			}else if(tesmove.c_type == "swltrip")
			{
				// swltrip reads the swsl animation state and uses one constant rate after 0.08:
				// 200 degrees per second is 4 degrees per 0.02 second frame, so a 90-degree turn
				// takes 23 frames.
				if(lo.animation["swsl"].normalizedTime > 0.08f)
				{
					AudioPlay();
					speed = 200f;
				}
			}
            // MoveTowardsAngle takes the shorter way round and never overshoots: from a yaw of 358
            // with target 0 and a step of 4 it returns exactly 0.
            angle = Mathf.MoveTowardsAngle(transform.localEulerAngles.y + cory, target, speed * Time.deltaTime);
            // x is held at 270 and z at 0 on every write, so only the yaw changes.
            transform.localEulerAngles = new Vector3(270, angle, 0);
            // The angle is snapped exactly to target once the step lands there, so the next
            // rounded facing check in Update sees a clean 0, 90, 180 or 270. The step is compared
            // rather than the yaw read back, which can read near 360 for a target of 0.
            // Clearing en_rot ends the turn.
            if(Mathf.Approximately(angle, target))
            {
                transform.localEulerAngles = new Vector3(270, target, 0);
                en_rot = false;
            }
        }

    }
}
