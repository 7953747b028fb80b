/*
 * Turns a switch piece a quarter turn when a collider tagged "marker" is inside its trigger. Each
 * frame it rounds its own yaw and the marker's yaw and, with the static startwalk.hcname, picks
 * one of 32 cases. A case checks three of the four dot points for overlaps and casts a ray down
 * from one of them for a "hole". A hit cancels the turn and pushes the marker back; a clear path
 * sets target and en_rot, and the rotation then runs in later Updates, paced by the "lo" object's
 * clip progress. State is shared through static fields of anirots, tesmove and startwalk.
 */
using UnityEngine;

	
	[System.Serializable]
	public class swxsc : MonoBehaviour
	{	// 旋轉用軸心
		/// <summary>
		/// The marker's rounded local yaw (0, 90, 180 or 270) selects the case. A clear path moves
		/// the marker 30 units along its own forward on the first open of a stay, and a block moves
		/// it 30 units back.
		/// </summary>
		public Transform marker;
		// motion source 參考物件
		public GameObject lo;
		// 探測落點
		public Transform dot1;
		/// <summary>
		/// dot1 to dot4 are probe points. Each case sphere-checks three of them with radius 0.2 and
		/// rays down from one for a "hole". Which dots a case uses depends on the case, so moving
		/// these transforms changes what counts as blocked.
		/// </summary>
		public Transform dot2;
		public Transform dot3;
		public Transform dot4;
		// 開關
		public bool sw_open;
		// 動作開始
		public bool en_rot;
		// 目標角度, 可能吸附位置
		public float target;
		// 修正高度
		public float cory;
		// 速度
		public float speed;
		// 第一次觸發
		public bool first = true;
		// 檢查用rayhit
		public RaycastHit hit;
		// 自動補角度
		float angle;
		// 聲音用
		public GameObject SFX;
		/// <summary>
		/// Lets a turn's sound play only once. AudioPlay clears it after one play, and only the
		/// case evaluation in Update sets it back to true, so each new open allows one more sound.
		/// </summary>
		public bool play = true;
		
		/// <summary>
		/// Finds the object named "SFX" once, at load. AudioPlay later reads its sfx_driver
		/// component, so that object must exist in the scene before this runs.
		/// </summary>
		public void Awake()
		{
			SFX = GameObject.Find("SFX");
		}
		
		/// <summary>
		/// Update calls this on every rotating frame once the clip passes its threshold. The play
		/// flag turns those repeated calls into a single SFX_player call with sfx_driver's switched
		/// clip.
		/// </summary>
		public void AudioPlay()
		{
			if (play == true) 
			{
			sfx_driver SFXscript = (sfx_driver)SFX.GetComponent(typeof (sfx_driver));
			SFXscript.SFX_player(SFXscript.switched);
			play = false;
			}
		}
		
		/// <summary>
		/// Sets sw_open on each physics step that a collider tagged "marker" stays inside. Update
		/// clears sw_open after evaluating a case, so this repeated setting is what makes the check
		/// run again while the marker stays in the trigger.
		/// </summary>
		public void OnTriggerStay(Collider other)
		{
			switch( other.gameObject.tag )
			{
				case "marker":
				{
					sw_open = true;
				}
				break;
			}
		}
		
		/// <summary>
		/// Besides closing the switch, leaving resets first. The next entry therefore moves the
		/// marker forward 30 units again on its first clear path.
		/// </summary>
		public void OnTriggerExit(Collider other)
		{
			switch( other.gameObject.tag )
			{
				case "marker":
				{
					sw_open = false;
					first = true;
				}
				break;
			}
		}
		
		/// <summary>
		/// Runs three steps in a fixed order. First, the anirots.ani_wait override cancels any
		/// open. Next, the case evaluation runs when sw_open is still set. Last, the rotation step
		/// runs when en_rot is set, so a case armed this frame already takes its first step in the
		/// same Update.
		/// </summary>
		public void Update()
		{	// 物件打開
			// This runs before the evaluation reads sw_open, so no case is picked while ani_wait
			// holds. It also sets c_type to "start", which neither rotation case handles. Speed
			// then stays 0 and a turn already running holds its yaw.
			if(anirots.ani_wait)
			{	// 轉向時 關閉轉向器
				sw_open = false;
				tesmove.c_type = "start";
			}
			// 轉向器已開啟 && 沒有正在轉向時
			if(sw_open && anirots.ani_wait == false)
			{	
				// 真正的lo
				GameObject realLo = GameObject.Find("lo");	
				// 查角度
				float angY =  Mathf.Round(transform.localEulerAngles.y);
				
				// 重y=0
				if (angY == 0)
				{	play = true;
					
					// 己重y=90
					if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col1")
					{
						// The && binds tighter than the ||, so the ray only blocks when it hits
						// something within 50 units tagged "hole". hit.collider is read only after
						// Raycast returns true. Any collider touching a 0.2-radius sphere around
						// dot1, dot2 or dot3 also blocks; dot4 is not checked in this case.
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{	// 阻擋物件 安全偵測
							// A blocked path also cancels a turn that an earlier frame armed.
							en_rot = false;// 阻擋動做
							// The 30-unit pushback runs only while startwalk.unblock is false. The
							// next line sets it to true, so blocked frames that follow do not push
							// the marker back again.
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30; // 就地轉正
							startwalk.unblock = true;
							// Crossfades the object found by the name "lo" to the "no1" clip.
							realLo.animation.CrossFade("no1");// 切回直走
						}
						
						// 可通過
						else
						{
							// cory is added to the read yaw in each rotation step. Zeroing it here
							// makes the turn start from the transform's own yaw.
							cory = 0;
							// Worked case: own yaw 0, marker yaw 90, hcname "col1" gives target
							// 90. Every one of the 32 cases sets a target exactly 90 degrees from
							// the switch's current rounded yaw.
							target = 90;// 目標角度y=90
							// With "swltrip", the rotation step waits until the "swsl" clip passes
							// 0.08 and then turns at 200 degrees per second.
							tesmove.c_type = "swltrip";// 左轉進入
							// 第一開關時 +位置 -> 覆蓋內角度
							if(first == true)
							{
								// Clearing first stops later clear frames in the same trigger stay
								// from moving the marker again. Only OnTriggerExit sets it back to
								// true.
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							// Arms the rotation step at the end of Update, which then runs every
							// frame until the yaw reaches target.
							en_rot = true;// 轉向開始
							
							// Clears tesmove.swblock, which this class only ever sets to false.
							tesmove.swblock = false;// 若被牆阻擋 則解除
						}
					}
					// 己重y=270
					else if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col1")
					{
						// This case mirrors the marker-at-90 case: dot1 is skipped, and dot4 is
						// both sphere-checked and the source of the hole ray.
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;							
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 0, marker yaw 270, "col1" gives target 270, a quarter turn
							// the other way.
							target = 270;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					// 己重y=180
					else if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col2")
					{
						// For "col2" with the marker at 180, the spheres cover dot2, dot3 and
						// dot4, and the ray starts at dot2.
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 0, marker 180, "col2" gives target 90.
							target = 90;
							tesmove.c_type = "swltrip";// 左轉進入
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					// 己重y=0
					else if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col2")
					{
						// For "col2" with the marker at 0, the spheres skip dot2, and the ray
						// starts at dot1.
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 0, marker 0, "col2" gives target 270.
							target = 270;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					// 己重y=90
					else if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col3")
					{
						// For "col3" with the marker at 90, the spheres skip dot3, and the ray
						// starts at dot2.
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 0, marker 90, "col3" gives target 270. This is the reverse
							// of the "col1" result for the same marker yaw.
							target = 270;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					// 己重y=270
					else if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col3")
					{
						// For "col3" with the marker at 270, the spheres skip dot2, and the ray
						// starts at dot3.
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 0, marker 270, "col3" gives target 90.
							target = 90;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					// 己重y=180
					else if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col4")
					{
						// For "col4" with the marker at 180, the spheres skip dot4, and the ray
						// starts at dot3.
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 0, marker 180, "col4" gives target 270.
							target = 270;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					// 己重y=0
					else if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col4")
					{
						// For "col4" with the marker at 0, the spheres skip dot3, and the ray
						// starts at dot4.
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 0, marker 0, "col4" gives target 90.
							target = 90;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
				
					// Closes the switch after the yaw-0 block whether a case was blocked, clear,
					// or matched nothing. Another evaluation then needs OnTriggerStay to set
					// sw_open again. If the own yaw rounds to none of 0, 90, 180 or 270, no block
					// runs and sw_open stays set for the next frame.
					sw_open = false;
				}
				// y=90
				else if (angY == 90)
				{
					// Re-enables the sound for the turn this block may arm.
					play = true;
					
					// 己重y=180
					if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col1")
					{
						// This block covers own yaw 90 and repeats the dot layout of the yaw-0
						// block case for case. Only the marker yaws and targets change, each by a
						// quarter turn.
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 180, "col1" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";// 左轉進入
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col1")
					{
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 0, "col1" gives target 0. MoveTowardsAngle turns
							// the short way, downward from 90.
							target = 0;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col2")
					{
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 270, "col2" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col2")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 90, "col2" gives target 0.
							target = 0;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col3")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 180, "col3" gives target 0.
							target = 0;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col3")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 0, "col3" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col4")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 90, "col4" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col4")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 90, marker 270, "col4" gives target 0.
							target = 0;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}

					// Same rule as after the yaw-0 block: sw_open is cleared whatever the outcome,
					// and the trigger must set it again.
					sw_open = false;
				}
				else if (angY == 180)
				{
					// Own yaw 180: the same eight-case layout, with targets of 270 or 90.
					play = true;
					
					if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col1")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;				
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 270, "col1" gives target 270.
							target = 270;
							tesmove.c_type = "swltrip";// 左轉進入
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col1")
					{
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 90, "col1" gives target 90.
							target = 90;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col2")
					{
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 0, "col2" gives target 270.
							target = 270;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col2")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 180, "col2" gives target 90.
							target = 90;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col3")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 270, "col3" gives target 90.
							target = 90;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col3")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 90, "col3" gives target 270.
							target = 270;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col4")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 0, "col4" gives target 90.
							target = 90;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col4")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 180, marker 180, "col4" gives target 270.
							target = 270;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					// Clears the open after the yaw-180 block, as in the other blocks.
					sw_open = false;
				}
				else if (angY == 270)
				{
					// Own yaw 270: the last eight cases, with targets of 0 or 180.
					play = true;
					
					if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col1")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 0, "col1" gives target 0. The short way from 270
							// is upward, through 360.
							target = 0;
							tesmove.c_type = "swltrip";// 左轉進入
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col1")
					{
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 180, "col1" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col2")
					{
						if (Physics.CheckSphere(dot2.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) || 
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 270, "col2" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col2")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot1.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 90, "col2" gives target 0.
							target = 0;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 180 && startwalk.hcname == "col3")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot2.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 180, "col3" gives target 0.
							target = 0;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 0 && startwalk.hcname == "col3")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 0, "col3" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 90 && startwalk.hcname == "col4")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot3.position, 0.2f) ||
						   Physics.Raycast(dot3.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;	
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 90, "col4" gives target 180.
							target = 180;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					else if (Mathf.Round(marker.localEulerAngles.y) == 270 && startwalk.hcname == "col4")
					{
						if (Physics.CheckSphere(dot1.position, 0.2f) || 
						   Physics.CheckSphere(dot2.position, 0.2f) ||
						   Physics.CheckSphere(dot4.position, 0.2f) ||
						   Physics.Raycast(dot4.position,Vector3.down, out hit, 50) && hit.collider.tag == "hole")
						{
							en_rot = false;
							if (startwalk.unblock == false) marker.position = marker.position + marker.forward * -30;		
							startwalk.unblock = true;
							realLo.animation.CrossFade("no1");
						}
						else
						{	cory = 0;
							// Own yaw 270, marker 270, "col4" gives target 0.
							target = 0;
							tesmove.c_type = "swltrip";
							// 第一次 +位置
							if(first == true)
							{
								first = false;
								marker.position = marker.position + (marker.forward * 30);							
							}
							en_rot = true;
							
							tesmove.swblock = false;
						}
					}
					
					// Clears the open after the yaw-270 block, so the next evaluation waits for
					// OnTriggerStay.
					sw_open = false;
				}
			}
			
			// 轉向器轉向時
			if(en_rot)
			{	// 抓到物件
				// Looked up by name on every rotating frame. The normalizedTime of its "swsr" or
				// "swsl" state sets this frame's speed.
				GameObject realLo = GameObject.Find("lo");
				// 初始速度為0
				speed = 0;				
				// speed is reset to 0 just above, so a c_type matching neither case, or a clip not
				// yet past its threshold, leaves the yaw unchanged this frame.
				switch(tesmove.c_type)
				{	// 如果是直線通過
					case "swstrip":	
					{	// 動畫播完就傳出聲音
						// On the "swsr" clip, the turn runs at 100 degrees per second from 0.34 up
						// to 0.4, then at 500 beyond 0.4. At exactly 0.34 the outer > test fails,
						// so that frame keeps speed 0.
						if(realLo.animation["swsr"].normalizedTime > 0.34f)
						{
							AudioPlay();
							
							// 當顯示是否可轉向中 以一般速度度過
							if(realLo.animation["swsr"].normalizedTime >= 0.34f && realLo.animation["swsr"].normalizedTime < 0.4f) speed = 100f;
							// 動畫最後幾格時 加速	
							else if(realLo.animation["swsr"].normalizedTime > 0.4f) speed = 500f;	
						}
					}
					break;
					
					case "swltrip":	
					{	// 動畫播完就傳出聲音
						// The sound and the turn start only after the "swsl" clip passes 8
						// percent.
						if(realLo.animation["swsl"].normalizedTime > 0.08f)
						{
							AudioPlay();
							
							// At 60 frames per second, 200 degrees per second is about 3.33
							// degrees a frame, so a 90-degree turn takes 27 frames.
							speed = 200f; // 一般轉向的速度
						}
					}
					break;
				}				
				// 轉向角度
				angle = Mathf.MoveTowardsAngle(transform.localEulerAngles.y + cory, target, speed*Time.deltaTime);
				// angle steps current yaw plus cory toward target by at most speed times
				// deltaTime, the short way round. Example: from 0 toward 270 it gives -3.33, which
				// reads back as 356.67 next frame. Pitch is pinned to 270 and roll to 0 on every
				// step.
				transform.localEulerAngles = new Vector3(270,angle,0);
				
				// 轉向停止
				// The step is compared, as a yaw read back near 360 misses a target of 0.
				if (Mathf.Approximately(angle, target))
				{
					// Snaps the yaw exactly to target, so the next open rounds it cleanly to 0,
					// 90, 180 or 270.
					transform.localEulerAngles = new Vector3(270,target,0);
					// Ending en_rot stops the per-frame lookup and stepping until another clear
					// case arms a new turn.
					en_rot = false;
				}
			}		
		}
	}
