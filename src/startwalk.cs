/*
 * Reads joypad taps through GuiCam and steps the character 30 units per tap. A ray hitting a
 * collider tagged "joy" gives the direction from that collider's name, and the character turns
 * when needed. Rays cast ahead then decide whether it moves, stops at a wall, meets a box, switch
 * or exit, or reacts to a hole. The static unblock flag gates all input and is also set by mtest.
 */
using UnityEngine;

[System.Serializable]
public class startwalk : MonoBehaviour {
	public bool state = false;
	[System.NonSerialized]
	public static RaycastHit hit;
	[System.NonSerialized]
	public static string hcname;
	public Transform dot;
	public bool ani_start = false;
	public bool hole = false;

    public GameObject lo;
    public Camera GuiCam;
    [System.NonSerialized]
    public static bool unblock = true;
	public GameObject joypad;
	[System.NonSerialized]
	public static float mesure = 30.0F;
	public string direction;
	
	public int m_angle;
	public int m_revers;

	public bool ts_bht;
	public bool ts_bvt;
	public UnityScript.Lang.Array turns = new UnityScript.Lang.Array();
	public int ttype;

	
	void Awake(){
		direction = "left";
		Time.timeScale = 1.2f;
		// Input starts blocked; Update accepts nothing until something sets unblock.
		unblock = false;
		
		turns[0] = true;
		turns[1] = false;
		
	}
    void Update () {
		
        if(unblock && !anirots.ani_wait)												// Starting Main turn blocking
		{
			tesmove.swblock = false;	
            
			hole = false;														// Trying to find if there is "hole" forwad of O dot
			if(Input.GetMouseButton(0) && !tesmove.tblock){	
				RaycastHit hit;
				Ray ray = GuiCam.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit) && hit.collider.tag == "joy"){
					direction = hit.collider.name;

		    		switch(direction){
						case "left":
							m_angle = 180;
							m_revers = 0;	
							ttype = 0;	
							ts_bht = true;
							ts_bvt = false;	
							break;
						case "right":
							m_angle = 0;	
							m_revers = 180;	
							ttype = 0;	
							ts_bht = true;
							ts_bvt = false;	
							break;
						case "up":
							m_angle = 270;
							m_revers = 90;
							ttype = 1;	
							ts_bht = false;
							ts_bvt = true;	
							break;
						case "down":
							m_angle = 90;
							m_revers = 270;
							ttype = 1;	
							ts_bht = false;
							ts_bvt = true;	
							break;
					}
					// The character turns to m_revers when the flag for the tapped axis is false,
					// which is forced when its rounded yaw equals m_angle; for example, tapping
					// "right" at yaw 0 turns it to 180.
					if (Mathf.Round(this.transform.localEulerAngles.y) == m_angle) turns[ttype] = false;
					if (!(bool)turns[ttype]){
						Vector3 rot = this.transform.localEulerAngles;
						rot.y = m_revers;
						this.transform.localEulerAngles = rot;
						turns[0] = ts_bht;																		// Make Horizontal True ( Verical False )
						turns[1] = ts_bvt;																		// Make Vertical True
						anirots.joy_turns = true;
						state = false;
					}
					// mesure is reset to 30 before the forward checks; a wall sets it to 0, so the
					// move leaves the character in place, and state keeps input unblocked.
					mesure = 30;
					// A hole within 30 units ahead of the dot skips the move and only calls
					// animato for a reaction.
					if (Physics.Raycast(dot.position, dot.forward, out hit, 30 ) && hit.collider.tag == "hole"){	// Checking W basic collision under O dot
						hole = true;
						animato();
		        	}else if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, 30)){	// Checking for other basic collider in the front of the char
						// Box, switch and exit hits still move the character 30 units but set
						// swblock and leave input blocked; hcname records the name of the hit
						// switch.
						switch(hit.collider.tag){
							case "box":
								tesmove.swblock = true;
								state = false;
								break;
							case "wall":
								mesure = 0;
								state = true;
								lo.animation.CrossFade("no3");
								break;
							case "sw_-":
								hcname = hit.collider.gameObject.name;
								tesmove.swblock = true;
								state = false;
								break;
							case "exit":
								mesure = 30;
								state = false;
								tesmove.swblock = true;
								break;
						}				
						
					}else {
						mesure = 30;
						state = false;
					}
					// After a move, unblock takes state, which is true only at a wall, so any
					// other step waits for another script to unblock input.
					if (!hole){
	            		this.transform.position = this.transform.position + this.transform.forward*mesure;			// Moving Char in the front of him
	            		unblock = state;
					}
            	}else{
					// Clicking anything other than a "joy" collider leaves input unblocked.
					unblock = true;
				}
        	}
        
    	}
    }
	/// <summary>
	/// Casts the same 30-unit forward ray: a wall plays "no3", a switch "no1" and open space
	/// "scares"; other tags play nothing.
	/// </summary>
	public void animato(){
			if (Physics.Raycast(this.transform.position,this.transform.forward, out hit, 30)){
				switch(hit.collider.tag){
					case "wall":
						lo.animation.CrossFade("no3");
						break;
					case "sw_-":
						lo.animation.CrossFade("no1");
						break;
				}				
				
			}else{
				lo.animation.CrossFade("scares");
			}
	}
}
