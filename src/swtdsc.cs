/*
 * Turns a switch piece about its local y axis when a marker-tagged collider rests in its trigger,
 * or pushes the marker back when the way is obstructed. The trigger callbacks only raise or drop
 * sw_open, and Update does the rest. It first picks a target yaw from the piece's and the marker's
 * rounded yaws and a capsule test. Then, while en_rot is set, it steps toward that target, paced
 * by the "lo" object's animation. State is shared through static fields of anirots, tesmove and
 * startwalk.
 */
using System;

[Serializable]
public class swtdsc : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Its rounded local yaw (0, 90, 180 or 270) selects the target; it is moved 30 units instead
	/// when the capsule test finds an overlap.
	/// </summary>
	public UnityEngine.Transform marker;
	public UnityEngine.Transform stoper;
	/// <summary>
	/// dot1–dot2 and dot3–dot4 are the ends of two capsule tests of radius 0.2, the first used when
	/// the marker's yaw is 90 above this piece's (mod 360), the second when it is 90 below.
	/// </summary>
	public UnityEngine.Transform dot1;
	public UnityEngine.Transform dot2;
	public UnityEngine.Transform dot3;
	public UnityEngine.Transform dot4;
	/// <summary>
	/// OnTriggerStay raises this on every physics step the marker stays inside, so clearing it in
	/// Update only pauses evaluation until the next step.
	/// </summary>
	public bool sw_open = false;
	public bool en_rot = false;
	public float target = 0;
	public bool cory = false;
	public float speed = 0;
	float angle;
	public UnityEngine.GameObject SFX;
	/// <summary>
	/// Re-armed at each evaluation so AudioPlay sounds once per turn and stays silent for the rest
	/// of it.
	/// </summary>
	public bool play = true;
	public virtual void Awake ()
	{
		SFX = UnityEngine.GameObject.Find ("SFX");
	}

	public virtual void AudioPlay()
	{
		if (play) {
			sfx_driver SF = (sfx_driver)SFX.GetComponent (typeof(sfx_driver));
			SF.SFX_player (SF.switched);
			play = false;
		}
	}

	public virtual void OnTriggerStay (UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "marker") {
			sw_open = true;
		}
	}

	public virtual void OnTriggerExit (UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "marker") {
			sw_open = false;
		}
	}

	public virtual void Update ()
	{
		// Dropping sw_open while anirots.ani_wait holds keeps the block below from acting in the
		// same frame.
		if (anirots.ani_wait)
		{
			sw_open = false;
			tesmove.c_type = "start";
		}
		if (sw_open && !anirots.ani_wait)
		{
			tesmove.c_type = "swstrip";
			float ang = UnityEngine.Mathf.Round (transform.localEulerAngles.y);
			// Traced for yaw 0: marker 90 tests dot1–dot2 and aims at 90, marker 270 tests
			// dot3–dot4 and aims at 270. In every branch the target is the marker's own yaw. Any
			// other marker yaw changes nothing.
			if (ang == 0) {
				play = true;
				if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 90) {
					// An overlap cancels the turn and moves the marker back 30 units. In all
					// branches the axis and sign depend only on the marker's yaw: 90 gives -x, 270
					// +x, 180 +z, 0 -z.
					if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.x = marker.position.x - 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = true;
						target = 90;
						en_rot = true;
						tesmove.swblock = false;
					}
				} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 270) {
					if (UnityEngine.Physics.CheckCapsule (dot3.position, dot4.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.x = marker.position.x + 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = true;
						target = 270;
						en_rot = true;
						tesmove.swblock = false;
					}
				}
				// Cleared only inside a matched yaw, so while the piece sits between quarter turns
				// sw_open stays set and the check repeats next frame.
				sw_open = false;
			} else if (ang == 90) {
				play = true;
				if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 180) {
					if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.z = marker.position.z + 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = false;
						target = 180;
						en_rot = true;
						tesmove.swblock = false;
					}
				} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 0) {
					if (UnityEngine.Physics.CheckCapsule (dot3.position, dot4.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.z = marker.position.z - 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = false;
						target = 0;
						en_rot = true;
						tesmove.swblock = false;
					}
				}
				sw_open = false;
			} else if (ang == 180) {
				play = true;
				if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 90) {
					if (UnityEngine.Physics.CheckCapsule (dot3.position, dot4.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.x = marker.position.x - 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = false;
						target = 90;
						en_rot = true;
						tesmove.swblock = false;
					}
				} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 270) {
					if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.x = marker.position.x + 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = false;
						target = 270;
						en_rot = true;
						tesmove.swblock = false;
					}
				}
				sw_open = false;
			} else if (ang == 270) {
				play = true;
				if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 180) {
					if (UnityEngine.Physics.CheckCapsule (dot3.position, dot4.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.z = marker.position.z + 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = true;
						target = 180;
						en_rot = true;
						tesmove.swblock = false;
					}
				} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 0) {
					if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f)) {
						en_rot = false;
						UnityEngine.Vector3 new_pos = marker.position;
						new_pos.z = marker.position.z - 30;
						marker.position = new_pos;
						startwalk.unblock = true;
					} else {
						cory = true;
						target = 0;
						en_rot = true;
						tesmove.swblock = false;
					}
				}
				sw_open = false;
			}
		}
		if (en_rot) {
			UnityEngine.GameObject LO = UnityEngine.GameObject.Find ("lo");
			// Nothing moves or sounds until the animation state named by tesmove.w_type passes 34%
			// of its length. After that the yaw turns at 100 degrees per second up to 40%, then at
			// 500.
			if (LO.animation[tesmove.w_type].normalizedTime > 0.34f) {
				AudioPlay ();
				if (LO.animation[tesmove.w_type].normalizedTime >= 0.34f && LO.animation[tesmove.w_type].normalizedTime < 0.4f) {
					speed = 100;
				} else if(LO.animation[tesmove.w_type].normalizedTime > 0.4f)
					speed = 500;
			
				// MoveTowardsAngle takes the shorter way round. At speed 500 with deltaTime 0.02
				// it moves 10 degrees a frame, so 0 to 90 takes 9 frames.
				angle = UnityEngine.Mathf.MoveTowardsAngle(transform.localEulerAngles.y,target,speed * UnityEngine.Time.deltaTime);  
				transform.localEulerAngles = new UnityEngine.Vector3 (270, angle, 0);   
				// The step's own result is compared, as a yaw read back near 360 misses a target
				// of 0. Snapping to the exact target lets the rounded yaw match one of the four
				// cases next time.
				if (UnityEngine.Mathf.Approximately (angle, target)) {
					transform.localEulerAngles = new UnityEngine.Vector3 (270, target, 0);   
					en_rot = false;
				}
			}
		}
	}
}
