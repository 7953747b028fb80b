/*
 * Turns a switch piece about its local y axis when a marker-tagged collider rests in its trigger,
 * or pushes the marker back when the way is obstructed. The trigger callbacks only raise or drop
 * sw_open. Update chooses a target yaw from the piece's rounded yaw, the marker's rounded yaw and
 * the side the marker is on, then tests two capsule sets. While en_rot is set, it steps the yaw in
 * time with the "lo" object's animation. The side comes from the marker's z position at yaw 0 and
 * from startwalk.hcname at the other three yaws, and further shared state lives in static fields
 * of anirots and tesmove.
 */
using System;

[Serializable]
public class swtlsc : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform marker;
	public UnityEngine.Transform coll2;
	/// <summary>
	/// The six points form two capsule sets of radius 0.2. Set A is dot1–dot2 or dot5–dot6, and set
	/// B is dot2–dot3 or dot4–dot5. An overlap in either capsule of the set under test blocks the
	/// turn.
	/// </summary>
	public UnityEngine.Transform dot1;
	public UnityEngine.Transform dot2;
	public UnityEngine.Transform dot3;
	public UnityEngine.Transform dot4;
	public UnityEngine.Transform dot5;
	public UnityEngine.Transform dot6;
	/// <summary>
	/// OnTriggerStay raises this on every physics step the marker stays inside, so clearing it in
	/// Update only pauses evaluation until the next step.
	/// </summary>
	public bool sw_open = false;
	public bool sw_lock = false;
	public bool en_rot = false;
	public float target = 0;
	/// <summary>
	/// Added to the read-back yaw before each step; every branch here sets it to 0, so the step
	/// starts from the current yaw.
	/// </summary>
	public float cory = 0;
	public float speed = 0;
	float angle;
	public UnityEngine.GameObject SFX;
	public bool play = true;
	public virtual void Awake ()
	{
		SFX = UnityEngine.GameObject.Find ("SFX");
	}

	/// <summary>
	/// Plays SF.switched through the sfx_driver found in Awake, then clears play so later frames of
	/// the same turn stay silent.
	/// </summary>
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
			// Rounding lets a yaw read back as 89.99 match the 90 case; a yaw between quarter
			// turns matches none and nothing is chosen.
			float ang = UnityEngine.Mathf.Round (transform.localEulerAngles.y);
			if (ang == 0) {
				play = true;
				// At yaw 0 with the marker beyond the piece in z, the target is the marker's own
				// yaw: A is tested for marker yaw 90 and B for 270.
				if( marker.position.z > transform.position.z )
				{
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 90) {
						if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f)) {
							// Blocked: the turn is cancelled and the marker is moved back 30
							// units. In every branch the axis and sign depend only on the marker's
							// yaw: 90 gives -x, 270 +x, 180 +z, 0 -z.
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x - 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 90;
							en_rot = true;
							tesmove.swblock = false;
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 270) {
						if (UnityEngine.Physics.CheckCapsule (dot2.position, dot3.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot4.position, dot5.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x + 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 270;
							en_rot = true;
							tesmove.swblock = false;
						}
					}
					sw_open = false;
				}
				else if( marker.position.z < transform.position.z )
				{
					// This side mirrors the other: the capsule sets swap and the target is the
					// marker's yaw plus 180, so marker 90 tests B and aims at 270.
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 90) {
						if (UnityEngine.Physics.CheckCapsule (dot2.position, dot3.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot4.position, dot5.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x - 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 270;
							en_rot = true;
							tesmove.swblock = false;
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 270) {
						if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x + 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 90;
							en_rot = true;
							tesmove.swblock = false;
						}
					}
					// Cleared only once a side matched, so a marker whose z equals the piece's
					// leaves sw_open set and the check repeats next frame.
					sw_open = false;
				}
			} else if (ang == 90) {
				play = true;
				// From here on the side is read from startwalk.hcname; a value other than col1 or
				// col2 matches no branch and leaves sw_open set.
				String tag = startwalk.hcname;
				if (tag == "col1") {
					// col1 follows the far-z rule from yaw 0: marker 180, the piece's yaw plus 90,
					// tests A and aims at 180; marker 0 tests B and aims at 0.
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 180) {
						if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.z = marker.position.z + 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 180;
							en_rot = true;
							tesmove.swblock = false;
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 0) {
						if (UnityEngine.Physics.CheckCapsule (dot3.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot4.position, dot5.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.z = marker.position.z - 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 0;
							en_rot = true;
							tesmove.swblock = false;
						}
					}
					sw_open = false;
				} else if (tag == "col2") {
					// col2 mirrors col1: marker 180 tests B and aims at 0, and marker 0 tests A
					// and aims at 180.
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 180) {
						if (UnityEngine.Physics.CheckCapsule (dot2.position, dot3.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot4.position, dot5.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.z = marker.position.z + 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 0;
							en_rot = true;
							tesmove.swblock = false;
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 0) {
						if (UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.z = marker.position.z - 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 180;
							en_rot = true;
							tesmove.swblock = false;
						}
					}
					sw_open = false;
				}
			} else if (ang == 180) {
				play = true;
				String tag = startwalk.hcname;
				if (tag == "col1") {
					// Traced for yaw 180: marker 90 is the piece's yaw minus 90, so col1 tests B
					// and aims at 90; marker 270 tests A and aims at 270.
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 90) {
						if (UnityEngine.Physics.CheckCapsule(dot2.position, dot3.position, 0.2f) || UnityEngine.Physics.CheckCapsule(dot4.position, dot5.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x - 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 90;
							en_rot = true;
							tesmove.swblock = false;
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 270) {
						if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x + 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 270;
							en_rot = true;
							tesmove.swblock = false;
						}
					}
					sw_open = false;
				} else if (tag == "col2") {
					// Mirrored for col2: marker 90 tests A and aims at 270, and marker 270 tests B
					// and aims at 90.
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 90) {
						if (UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x - 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 270;
							en_rot = true;
							tesmove.swblock = false;
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 270) {
						if (UnityEngine.Physics.CheckCapsule (dot4.position, dot5.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot2.position, dot3.position, 0.2f)) {
							en_rot = false;
							UnityEngine.Vector3 new_pos = marker.position;
							new_pos.x = marker.position.x + 30;
							marker.position = new_pos;
							startwalk.unblock = true;
						} else {
							cory = 0;
							target = 90;
							en_rot = true;
							tesmove.swblock = false;
						}
					}
					sw_open = false;
				}
			} else if (ang == 270) {
				play = true;
				String tag = startwalk.hcname;
				if (tag == "col1") {
					// At yaw 270, marker 180 is the piece's yaw minus 90 and marker 0 is its yaw
					// plus 90 (mod 360), so col1 tests B for 180 and A for 0.
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 180) {
						// This compares the rounded yaw, so a reading a little off 270 still counts.
						if ( ang == 270 ) {
							if ( UnityEngine.Physics.CheckCapsule (dot2.position, dot3.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot4.position, dot5.position, 0.2f)) {
								en_rot = false;
								UnityEngine.Vector3 new_pos = marker.position;
								new_pos.z = marker.position.z + 30;
								marker.position = new_pos;
								startwalk.unblock = true;
							} else {
								cory = 0;
								target = 180;
								en_rot = true;
								tesmove.swblock = false;
							}
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 0) {
						if ( ang == 270 ) {
							if ( UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f)) {
								en_rot = false;
								UnityEngine.Vector3 new_pos = marker.position;
								new_pos.z = marker.position.z - 30;
								marker.position = new_pos;
								startwalk.unblock = true;
							} else {
								cory = 0;
								target = 0;
								en_rot = true;
								tesmove.swblock = false;
							}
						}
					}
					sw_open = false;
				} else if (tag == "col2") {
					// col2 swaps them: marker 180 tests A and aims at 0, and marker 0 tests B and
					// aims at 180.
					if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 180) {
						if ( ang == 270 ) {
							if ( UnityEngine.Physics.CheckCapsule (dot1.position, dot2.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot5.position, dot6.position, 0.2f)) {
								en_rot = false;
								UnityEngine.Vector3 new_pos = marker.position;
								new_pos.z = marker.position.z + 30;
								marker.position = new_pos;
								startwalk.unblock = true;
							} else {
								cory = 0;
								target = 0;
								en_rot = true;
								tesmove.swblock = false;
							}
						}
					} else if (UnityEngine.Mathf.Round (marker.localEulerAngles.y) == 0) {
						if ( ang == 270 ) {
							if ( UnityEngine.Physics.CheckCapsule (dot2.position, dot3.position, 0.2f) || UnityEngine.Physics.CheckCapsule (dot4.position, dot5.position, 0.2f)) {
								en_rot = false;
								UnityEngine.Vector3 new_pos = marker.position;
								new_pos.z = marker.position.z - 30;
								marker.position = new_pos;
								startwalk.unblock = true;
							} else {
								cory = 0;
								target = 180;
								en_rot = true;
								tesmove.swblock = false;
							}
						}
					}
					sw_open = false;
				}
			}
		}
		if (en_rot) {
			// Looked up by name every frame while turning; its Animation state named by
			// tesmove.w_type paces the turn.
			UnityEngine.GameObject LO = UnityEngine.GameObject.Find ("lo");
			// Nothing moves or sounds until that state passes 34% of its length. After that the
			// yaw turns at 100 degrees per second up to 40%, then at 500.
			if (LO.animation[tesmove.w_type].normalizedTime > 0.34f) {
				AudioPlay ();
				if (LO.animation[tesmove.w_type].normalizedTime >= 0.34f && LO.animation[tesmove.w_type].normalizedTime < 0.4f) {
					speed = 100;
				} else if(LO.animation[tesmove.w_type].normalizedTime > 0.4f)
					speed = 500;
			
				// From yaw 0 toward 270, MoveTowardsAngle steps to -2, -4 and so on at speed 100
				// with deltaTime 0.02, because that way round is 90 degrees rather than 270.
				angle = UnityEngine.Mathf.MoveTowardsAngle(transform.localEulerAngles.y+cory,target,speed * UnityEngine.Time.deltaTime);  
				transform.localEulerAngles = new UnityEngine.Vector3 (270, angle, 0);   
				// The step's own result is compared, as a yaw read back near 360 misses a target
				// of 0. Snapping to the exact target keeps the rounded yaw matching on the next
				// evaluation.
				if (UnityEngine.Mathf.Approximately (angle, target)) {
					transform.localEulerAngles = new UnityEngine.Vector3 (270, target, 0);   
					en_rot = false;
				}
			}
		}
	}
}
