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
			// The wait scales with timeScale while WaitForSeconds already runs in scaled time, so
			// at timeScale 0.5 a tick takes 0.5 / 0.5 = 1 real... no longer one second.
			yield return new WaitForSeconds(1.0f*Time.timeScale);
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
