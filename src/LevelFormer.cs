/*
 * Holds progress in one object kept across scene loads: menus write a button name into mButton and
 * AfterCall acts on it. A new game shuffles ten stage scenes in GenList and saves the order and
 * difficulty to PlayerPrefs, which LoadLevelList reads back with the unlocked count; StartLevel
 * labels and loads a slot's scene.
 */
using UnityEngine;

public class LevelFormer : MonoBehaviour 
{
	public int [] stages = new int[10];
	public int [] state = new int[10];
	public string ToSave;
	public string mButton;
	public string hardness;
	public string FName;
	public string EName;
	public string moves;
	public string timestamp;
	public string stage;
	public string saved_state;
	public int index;
	
	
	void Awake () 
	{
		// Kept alive across scene loads so the menus and stage scenes all find this same
		// GeneralSetup.
		DontDestroyOnLoad(transform.gameObject);
		Application.LoadLevel("main");
	}
	public void AfterCall()
	{
		switch(mButton)
		{
			case "Beginner":
			{
				index = 0;
				// Progress is reset before GenList, whose PlayerPrefs.Save also persists this
				// value; ToSave is cleared because GenList appends to it, and hardness is set
				// first because GenList checks it.
				PlayerPrefs.SetInt("cur_stage",index);
				ToSave = string.Empty;
				hardness = "Easyest";
				GameObject.Find("SFX").SendMessage("MusicLoader",2);
				GenList(1);
				StartLevel(index);
				
	
				}break;
			case "Easy":
			{
				index = 0;
				PlayerPrefs.SetInt("cur_stage",index);
				ToSave = string.Empty;
				hardness = "Easy";
				GameObject.Find("SFX").SendMessage("MusicLoader",2);
				GenList(11);
				StartLevel(index);
				
			}break;
			case "Normal":
			{
				index = 0;
				PlayerPrefs.SetInt("cur_stage",index);
				ToSave = string.Empty;
				hardness = "Normal";
				GameObject.Find("SFX").SendMessage("MusicLoader",2);
				GenList(21);
				StartLevel(index);
				}break;
				
			case "Hard":
			{
				index = 0;
				PlayerPrefs.SetInt("cur_stage",index);
				ToSave = string.Empty;
				hardness = "Hard";
				GameObject.Find("SFX").SendMessage("MusicLoader",2);
				GenList(31);
				StartLevel(index);
			}break;
			case "Continue":
				Application.LoadLevel("cont");break;
				
			case "0":
				// The button name is the slot number, e.g. "3" starts stages[3].
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "1":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "2":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "3":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "4":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "5":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "6":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "7":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "8":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "9":
				index = int.Parse(mButton);
				StartLevel(index);
					break;
			case "exit":
				Application.LoadLevel("main");
					break;
		}
	}
	/// <summary>
	/// E.g. cnt 11 fills 11 to 20, then each slot swaps with a random slot 1 to 9; Normal and Hard
	/// put scene 41 or 42 last.
	/// </summary>
	void GenList(int cnt)
	{
		for(int i=0;i<stages.Length;i++)
		{
			stages[i] = cnt;
			state[i] = 0;
			cnt++;
		}
		for(int j=0;j<stages.Length;j++)
		{
			int rnd = Random.Range(1,10);
			int temp = stages[j];
			stages[j] = stages[rnd];
			stages[rnd] = temp;
		}
		if(hardness == "Normal")
		{
			stages[9] = 41;
		}
		
		if(hardness == "Hard")
		{
			stages[9] = 42;
		}
		for(int i=0;i<stages.Length;i++)
		{
			ToSave = ToSave + stages[i]+",";
		}
		ToSave =ToSave.Remove(ToSave.Length-1,1);
		PlayerPrefs.SetString("hards",hardness);
		PlayerPrefs.SetString("Saved",ToSave);
		PlayerPrefs.Save();
	}
	public void StartLevel(int num)
	{
		FName = "Stage "+ (num+1);
		// The tenth slot has no next stage, so the next label reads Exit.
		if(num+1 == 10)
		{
			EName = "Exit";
		}
		else
		{
		EName = "Stage "+ (num+2);
		}
		 // E.g. stages[num] = 17 loads the scene named stage17.
		 Application.LoadLevel("stage"+stages[num]);
		GameObject.Find("SFX").SendMessage("MusicLoader",2);
	}
	void SetMoves(int mc)
	{
		moves = mc.ToString();
	} 
	void SetTimer()
	{
		ScorePrint sc = GameObject.Find("ScoreLabel").GetComponent<ScorePrint>();
		timestamp =sc.timestamp;
		stage = Application.loadedLevelName;
	}
	public void LoadLevelList()
	{
		string [] temp = new string[10]; 
		saved_state = PlayerPrefs.GetString("Saved");
		hardness = PlayerPrefs.GetString("hards");
		temp = saved_state.Split(","[0]);
		for(int i=0;i<temp.Length;i++)
		{
			int parsed;
			// Entries that don't parse leave that slot unchanged.
			if(int.TryParse(temp[i], out parsed))
			stages[i] = parsed;
		}
		index = PlayerPrefs.GetInt("cur_stage");
		// Slots up to the saved stage are unlocked, e.g. cur_stage 3 marks slots 0 to 3 as 1.
		for(int i=0;i<state.Length;i++)
		{
			if(i<=index)
			state[i] = 1;
			else
			state[i] = 0;
		}
	}
	void checkQuit()
	{
		// On the last slot its own state decides; elsewhere the next slot's state does, leading to
		// the continue scene when set, else the main menu.
		if(index == (stages.Length-1))
		{
			if(state[index] == 1)
			{
				Application.LoadLevel("cont");
			}
			else
				Application.LoadLevel("main");
		}
		else
		{
			if(state[index+1] == 1)
			Application.LoadLevel("cont");
			else
			Application.LoadLevel("main");
		}
	}
	
}
