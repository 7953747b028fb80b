using UnityEngine;

/// <summary>
/// Sits on the figure's root (the stoper that tesmove walks) and turns it to the marker's heading
/// once startwalk sets joy_turns. ani_wait holds while it turns, so the scripts that move the
/// marker, the figure, the box and the switches wait for it.
/// </summary>
[System.Serializable]
public class anirots : MonoBehaviour {
	[System.NonSerialized]
	public static bool ani_wait = false;
	[System.NonSerialized]
	public static bool joy_turns = false;
	public Transform marker;
	public float speed = 500;
	GameObject SFX;

	void Awake(){
		SFX = GameObject.Find("SFX");
	}

	void Update () {
		if (joy_turns){
			if (!ani_wait){
				ani_wait = true;
				sfx_driver sfx = (sfx_driver)SFX.GetComponent(typeof(sfx_driver));
				sfx.SFX_player(sfx.turn);
			}
			float target = marker.localEulerAngles.y;
			Vector3 rot = transform.localEulerAngles;
			rot.y = Mathf.MoveTowardsAngle(rot.y, target, speed*Time.deltaTime);
			transform.localEulerAngles = rot;
			// The turn ends snapped on the marker's heading, and the waiting scripts go on.
			if (Mathf.Approximately(rot.y, target)){
				rot.y = target;
				transform.localEulerAngles = rot;
				ani_wait = false;
				joy_turns = false;
			}
		}
	}
}
