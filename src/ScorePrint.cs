using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the difficulty and an hh:mm:ss clock that advances once per tick after RunScore starts it.
/// </summary>
public class ScorePrint : MonoBehaviour {
	int hour=0;
	int min=0;
	int sec=0;
	string h;
	string m;
	string s;
	string leveltype ;
	public string timestamp;
	// Use this for initialization
	void Awake () 
	{
		LevelFormer mLevel ;
		mLevel =  GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		leveltype = mLevel.hardness ;
	}
	void RunScore() 
	{
		StartCoroutine(RepeatingFunction());
	}
	
	IEnumerator RepeatingFunction() 
	{
		while (true)
		{
			TimeCount();
			// WaitForSeconds runs in scaled time, so a wait scaled by timeScale is one real second
			// at any running speed; while time stands still (timeScale 0) the clock waits.
			do
			{
				yield return new WaitForSeconds(1.0f*Time.timeScale);
			}
			while (Time.timeScale == 0);
		}
	}
	void TimeCount()
	{
		// Rollover runs before formatting, so sec reaches 60 only briefly; 59 shows, then 60
		// becomes 00 with min+1. Hours wrap after 23.
		if (sec>59){
			sec=0;
			min++;
		}
		if (min>59){
			min=0;
			hour++;
		}
		if (hour>23){
			hour=0;
		}
		
		if(sec<10){s="0"+sec;}
		else{s=sec.ToString();}
		
		if(min<10){m="0"+min;}
		else{m=min.ToString();}
		
		if(hour<10){h="0"+hour;}
		else{h=hour.ToString();}
		
		UILabel ScoreBoard = GameObject.Find("ScoreLabel").GetComponent<UILabel>();
		timestamp = h+":"+m+":"+s;
		ScoreBoard.text= leveltype + " Level  Time:"+timestamp;
		sec++;
	}
}
