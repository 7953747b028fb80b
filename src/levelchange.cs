/*
 * Runs the level-exit sequence once a trigger collider tagged "marker" enters this object.
 * OnTriggerEnter starts the timer, caches the shadow object and sets en. While en holds and
 * anirots.ani_wait is false, Update reports the move count, lowers the particle, raises the cube,
 * frame and text, and plays "exitpo" on lo. When that clip is nearly done, the flag passes from en
 * to teleport. Update then lifts the particle toward 1000 local units, hides lo, points the camera
 * at the particle and finally activates splash.
 */
using UnityEngine;

// Level changing
[System.Serializable]
public class levelchange : MonoBehaviour {
	public bool en = false;
	public bool teleport = false;
	public GameObject lo;
	public GameObject particle;
	public GameObject splash;
	public GameObject cube;
	public GameObject frame;
	public GameObject text;
    public GameObject menu;
    Animation portal;
	GameObject shad;
    public GameObject SFX;
	
	void Awake(){
		// Awake looks up "portal" and "SFX" by name, so both objects must exist in the scene when
		// this component wakes.
		portal = (Animation)GameObject.Find("portal").GetComponent(typeof(Animation));
        SFX = GameObject.Find("SFX");
		
	}
	/// <summary>
	/// True picks the portal-entry clip and false the teleport clip; sfx_driver plays them only
	/// while its music flag is off.
	/// </summary>
	void AudioPlay (bool en){
		sfx_driver sfx = (sfx_driver)SFX.GetComponent(typeof(sfx_driver));
        if(en){
            sfx.SFX_player(sfx.enterportal);
        }else{
            sfx.SFX_player(sfx.port);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "marker"){
			GameObject.Find("GeneralSetup").SendMessage ("SetTimer");
			// shad is assigned only here, and the en branch of Update dereferences it, so that
			// branch relies on this having run first.
			shad = GameObject.Find("shadow_lime");
			AudioPlay(true);
			en = true;
		}

	}
	
    void Update () {
		
		// This block repeats every frame while en holds, so SetMoves and SetDeactive are sent on
		// each frame, not once.
		if (en && !anirots.ani_wait){
			BManager b_sc = (BManager)menu.GetComponent(typeof(BManager));
			tesmove ts_sc = (tesmove)lo.GetComponent(typeof(tesmove));
			GameObject.Find("GeneralSetup").SendMessage("SetMoves", ts_sc.move_count);		// Send data to Generals
			b_sc.SetDeactive();
			portal.enabled = false;
			
			
			// The particle descends at 100 units per second until its local y passes -170; the
			// last frame can overshoot below that.
			if (particle.transform.localPosition.y > -170) {
				Vector3 pp = particle.transform.localPosition;
				pp.y = particle.transform.localPosition.y-100*Time.deltaTime;
				particle.transform.localPosition = pp;
			}
			ParticleAnimator anim = (ParticleAnimator)particle.GetComponent(typeof(ParticleAnimator));
			anim.sizeGrow = 10;
			
			Vector3 cp = cube.transform.position;
			cp.y = cube.transform.position.y + 300*Time.deltaTime;
			cube.transform.position = cp;
			Vector3 fp = frame.transform.position;
			fp.y = frame.transform.position.y + 300*Time.deltaTime;
			frame.transform.position = fp;
			Vector3 tp = text.transform.position;
			// The text rises from its own y, like the cube and the frame, so it keeps its offset.
			tp.y = text.transform.position.y + 300*Time.deltaTime;
			text.transform.position = tp;
			
			// Once the cube's local y exceeds 0.2, the cube, frame and text are deactivated
			// together.
			if (cube.transform.localPosition.y > 0.2f) {
				cube.gameObject.SetActiveRecursively(false);
				frame.gameObject.SetActiveRecursively(false);
				text.gameObject.SetActiveRecursively(false);
			}
			particle.gameObject.SetActiveRecursively(true);
			
			
			lo.animation.Play("exitpo");
			shad.SetActiveRecursively(false);
			// A normalizedTime above 0.99 counts as the clip having finished; clearing en here
			// stops the exit branch from running again.
			if(lo.animation["exitpo"].normalizedTime > 0.99f ){
				teleport = true;
				en = false;
				lo.animation.Play ("idle_exit");
				AudioPlay(false);
			}
		}
		
		if(teleport){
			// The particle climbs at 400 units per second; lo is hidden past 50.2 and the camera
			// follows it past 150. The return skips the splash check until y reaches 1000.
			if (particle.transform.localPosition.y < 1000) {
				Vector3 pp = particle.transform.localPosition;
				pp.y = particle.transform.localPosition.y + 400*Time.deltaTime;
				particle.transform.localPosition = pp;
				if (particle.transform.localPosition.y > 50.2f) lo.gameObject.SetActiveRecursively(false);
				// moving camera focus to particle
				if (particle.transform.localPosition.y > 150){
					GameObject cm = GameObject.Find("Main Camera");
					SmoothLookAt look = (SmoothLookAt)cm.GetComponent(typeof(SmoothLookAt));
					look.damping = 4;
					look.smooth = true;			
					look.target = particle.transform;
				
				}
				return;
			}
			
		}
		// This check runs every frame even when teleport is false, so splash is activated whenever
		// the particle sits at or above 1000.
		if (particle.transform.localPosition.y >= 1000 ) splash.gameObject.SetActiveRecursively(true);
	}
	// Loads the score scene; it must be in the build settings
    void GameOver () {
		Application.LoadLevel("score");
    }
}
