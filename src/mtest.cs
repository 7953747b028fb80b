/*
 * Moves a box one 30-unit step in the direction the marker faces, and drops it into holes once all
 * its dots sit over them. A marker trigger sets check_move, and Update then casts a capsule just
 * beyond the box face in the marker's facing. A hit pushes the marker back 30 units; no hit starts
 * movebox. Each step advances the box by tesmove.Speed per frame, clamped so it lands exactly 30
 * units on, and then CheckHole raycasts under every child dot. When all dots hit holes, downbox
 * lowers the box, greys it, retags it "dummy" and releases control through static flags on tesmove
 * and startwalk.
 */
using UnityEngine;

[System.Serializable]
public class mtest : MonoBehaviour {
	public Vector3 ipose;
	public Vector3 a;
	public Vector3 b;
	public bool movebox;
	public bool downbox;
	public bool getstart = true;
	public bool check_move;
	public bool check_hole;
	public Transform marker;
	public float Speed;
	public Transform ground;
	public int hole_cnt;
	public int dots_cnt;
	public RaycastHit hit;
	public int i;
	public int test;
	public GameObject SFX;
	public bool play = true;
	public GameObject lo;

	void Awake(){
		// Only direct children tagged "ctag" are counted; CheckHole looks them up as d1 to dN, so
		// each such child needs that name.
		dots_cnt = 0;
		foreach(Transform child in transform){
			if(child.tag == "ctag") dots_cnt++;
		}
		SFX = GameObject.Find("SFX");
		lo = GameObject.Find("lo");
		
	}
	void AudioPlay(bool en){
		sfx_driver sfx = (sfx_driver)SFX.GetComponent(typeof(sfx_driver));
        if(en){
			if (play){
				sfx.SFX_player(sfx.movebox);
				play = false;
			}
        }else{
			sfx.AudioStop(sfx.movebox);
            sfx.SFX_player(sfx.boxdrop);
		}
	}
	void OnTriggerEnter(Collider other) {
		string tag = other.gameObject.tag;
		
			if (tag == "marker"){
	            tesmove.tblock = false;
				// getstart is true only between steps, so marker contact requests a wall check
				// only then, and never once the box has started dropping.
				if (!downbox && getstart == true){
					if (tesmove.w_type == "walks") tesmove.itstart = true;
					check_move = true;
				}
			}else if(tag == "hole"){
			GameObject sp = GameObject.Find("lo"); sp.animation.CrossFade("dstop");
			// when the box moves into the holes marked by O dots it destroys the holes and leaves the char alive
			Destroy (other.gameObject);}
	}
	/// <summary>
	/// Requests the wall check again on every frame the marker stays in contact, under the same
	/// conditions as OnTriggerEnter, and keeps removing any hole objects the box overlaps.
	/// </summary>
	void OnTriggerStay(Collider other) {
		string tag = other.gameObject.tag;
			if (tag == "marker"){
				if (!downbox && getstart == true) check_move = true;
			}else if(tag == "hole") Destroy (other.gameObject);
			
	}
	void CheckHole(){
			//  Checking Holes under O dot as a collider
			hole_cnt = 0;
			check_hole = false;
			// Each dot casts 50 units straight down. The box drops when the hole count equals
			// dots_cnt, for example 4 of 4 dots. With zero dots both counts are 0, so the box
			// drops at once.
			for (i = 1; i <= dots_cnt; i++){
				string dot = "d"+i;
				Transform gctrl = transform.Find(dot);
				if (Physics.Raycast(gctrl.transform.position, -Vector3.up, out hit , 50)){
						if(hit.collider.tag == "hole") hole_cnt++;
					}
				
			}
			// Setting downbox hands the box to the drop branch in Update; itstop is raised on
			// tesmove at the same time.
			if (hole_cnt == dots_cnt){
				movebox = false;
				tesmove.swblock = true;
				downbox = true;
				check_move = false;
				tesmove.itstop = true;
			}
	}
	
	void Update () {
	
		// While anirots.ani_wait is set, any step in progress is abandoned, and the next step
		// re-reads its start position.
		if (anirots.ani_wait) {
			movebox = false;
			getstart = true;
		}
		if (check_move ){						// Checking for incoming wall
			check_move = false;
			float y;
			// Angles are rounded to whole degrees, and only 0, 90, 180 and 270 are handled; any
			// other value leaves a and b as set by the previous check.
			y = Mathf.Round(marker.localEulerAngles.y);
			
			// a and b span the face on the facing side, inset 10 units from each corner and 15
			// units outside the face, at height 15; facing 0, the segment lies along max.z+15.
			if (y == 0){
				a = new Vector3 (this.gameObject.renderer.bounds.min.x+10,15,this.gameObject.renderer.bounds.max.z+15);
				b = new Vector3 (this.gameObject.renderer.bounds.max.x-10,15,this.gameObject.renderer.bounds.max.z+15);
			}else if (y == 180){
				a = new Vector3 (this.gameObject.renderer.bounds.min.x+10,15,this.gameObject.renderer.bounds.min.z-15);
				b = new Vector3 (this.gameObject.renderer.bounds.max.x-10,15,this.gameObject.renderer.bounds.min.z-15);
			}else if (y == 90){
				a = new Vector3 (this.gameObject.renderer.bounds.max.x+15,15,this.gameObject.renderer.bounds.max.z-10);
				b = new Vector3 (this.gameObject.renderer.bounds.max.x+15,15,this.gameObject.renderer.bounds.min.z+10);
			}else if (y == 270){
				a = new Vector3 (this.gameObject.renderer.bounds.min.x-15,15,this.gameObject.renderer.bounds.max.z-10);
				b = new Vector3 (this.gameObject.renderer.bounds.min.x-15,15,this.gameObject.renderer.bounds.min.z+10);
				}

			// A hit means the push is blocked: the marker steps back 30 units, lo plays "nou2" and
			// walking is unblocked. With no hit, the drag starts and tesmove.swblock is cleared.
			if (Physics.CheckCapsule(a,b,0.2f)){			
				marker.position = marker.position + marker.forward*-30;
        		lo.animation.CrossFade("nou2");
        		startwalk.unblock = true;						// unblock player walking
			}else{
				tesmove.c_type = "sdrag";
				movebox = true;
				tesmove.swblock = false;
			}

		}
		
		if(movebox && !anirots.ani_wait){						// Move the box refreshing dots and colliders each move
			// ipose is captured once per step so that the 30-unit target stays fixed while the box
			// moves.
			if (getstart == true){
				ipose = this.transform.position;					// get current position to move
				getstart = false;
			}
			float y;
			y = Mathf.Round(marker.localEulerAngles.y);
			if (y == 180) {											// check direction from marker
				if (this.transform.localPosition.z > ipose.z - 30){	// Total movement of 30 units per step
					// The last frame is shortened to land exactly on ipose.z-30. With Speed 8 and
					// z at ipose.z-26, Speed becomes 8-(-4+8)=4, which reaches ipose.z-30.
					if (this.transform.localPosition.z - tesmove.Speed < ipose.z-30) Speed = tesmove.Speed - ((ipose.z-30)- this.transform.localPosition.z +tesmove.Speed);
					else Speed = tesmove.Speed;
					// The push sound starts only while lo's "drag" clip is playing, and the play
					// flag limits it to one start per step.
					if(lo.animation.IsPlaying("drag"))AudioPlay(true);
					Vector3 pos = this.transform.localPosition;
					pos.z = this.transform.localPosition.z - Speed;
					this.transform.localPosition = pos;
				}else{
					// Reaching the target ends the step, checks for holes, and re-arms getstart
					// and the sound for the next step.
					movebox = false;
					CheckHole();
					getstart = true;
					play = true;
				}
			}else if (y == 0){
				if (this.transform.localPosition.z < ipose.z + 30){
					// The same clamp in the positive direction: Speed 8 with z at ipose.z+26 gives
					// 8-(8-4)=4.
					if (this.transform.localPosition.z + tesmove.Speed > ipose.z+30) Speed = tesmove.Speed - (tesmove.Speed - ((ipose.z+30) - this.transform.localPosition.z ));
					else Speed = tesmove.Speed;
					if(lo.animation.IsPlaying("drag"))AudioPlay(true);
					Vector3 pos = this.transform.localPosition;
					pos.z = this.transform.localPosition.z + Speed;
					this.transform.localPosition = pos;
				}else{
					movebox = false;
					CheckHole();
					getstart = true;
					play = true;
				}
			}else if (y == 90){
				if (this.transform.localPosition.x < ipose.x + 30){
					if (this.transform.localPosition.x + tesmove.Speed > ipose.x+30) Speed = tesmove.Speed - (tesmove.Speed - ((ipose.x+30)- this.transform.localPosition.x));
					else Speed = tesmove.Speed;
					if(lo.animation.IsPlaying("drag"))AudioPlay(true);
					Vector3 pos = this.transform.localPosition;
					pos.x = this.transform.localPosition.x + Speed;
					this.transform.localPosition = pos;
				}else{
					movebox = false;
					CheckHole();
					getstart = true;
					play = true;
				}
			}else if (y == 270){
				if (this.transform.localPosition.x > ipose.x - 30){
					// Here the clamp is taken directly as the remaining distance: x at ipose.x-26
					// gives Speed = -26+30 = 4.
					if (this.transform.localPosition.x - tesmove.Speed < ipose.x-30) Speed = this.transform.localPosition.x-ipose.x+30;
					else Speed = tesmove.Speed;
					if(lo.animation.IsPlaying("drag"))AudioPlay(true);
					Vector3 pos = this.transform.localPosition;
					pos.x = this.transform.localPosition.x - Speed;
					this.transform.localPosition = pos;
				}else{
					movebox = false;
					CheckHole();
					getstart = true;
					play = true;
				}
			}
		
		}
		
		// The drop branch runs every frame until the box reaches ground height, and keeps the
		// player blocked meanwhile.
		if(downbox){											// Smoothly moves box down after last step
			startwalk.unblock = false;							// Blocking player while box is down
			tesmove.swblock = true;
			AudioPlay(false);
			// The box lowers at 200 units per second. Once it is at or below ground y, it snaps to
			// -14.9 if it is under, then hands control back, retags itself "dummy" and turns grey.
			if (this.transform.localPosition.y > ground.position.y){
				Vector3 pos = this.transform.localPosition;
				pos.y = this.transform.localPosition.y-200*Time.deltaTime;
				this.transform.localPosition = pos;
				
			}else{
				if (this.transform.localPosition.y < ground.position.y){
					Vector3 pos = this.transform.localPosition;
					pos.y = -14.9F;
					this.transform.localPosition = pos;
				}
				downbox = false;
				check_move = false;
				tesmove.itstart = true;
				tesmove.c_type = "start";
				this.gameObject.tag = "dummy";
				this.renderer.material.SetColor ("_Color", new Color(0.5f,0.5f,0.5f));
				startwalk.unblock = true;
			}
		}
	
	
	}
}
