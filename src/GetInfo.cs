using UnityEngine;

public class GetInfo : MonoBehaviour 
{
	public GameObject compl;
	public GameObject diff;
	public GameObject tspent;
	public GameObject moves;
	public GameObject lscore;
	public GameObject done;
	public GameObject leveltext;
	public string stage;
	public string timescore;
	public string mButton;
	public bool replay;
	public bool finished;
	
	void Awake()
	{
		Init();
		done.gameObject.SetActiveRecursively(true);
		
	}
	/// <summary>
	/// Fills the result labels from LevelFormer and decides where the exit and next buttons lead.
	/// </summary>
	void Init()
	{
		GameObject.Find("SFX").SendMessage("MusicLoader",1);
		UILabel cco = compl.GetComponent<UILabel>();
		UILabel cdi = diff.GetComponent<UILabel>();
		UILabel tspn = tspent.GetComponent<UILabel>();
		UILabel mmo = moves.GetComponent<UILabel>();
		LevelFormer lf = GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
	
		mmo.text = "Moves: "+lf.moves;
		cdi.text = "Difficulty: "+lf.hardness;
		tspn.text = "Time Spent: "+lf.timestamp;
		cco.text = "You have completed "+lf.FName;
		stage =lf.stage;
		timescore = lf.timestamp;
		CalcScore();
		// Not the last stage. If the next stage is already unlocked, this is a replay. Otherwise
		// the next stage is unlocked by saving cur_stage; index moves on only when Next starts it.
		if(lf.index+1 != lf.stages.Length)
		{
			if(lf.state[lf.index+1]==1)
			{
				replay = true;
			}
			else
			{
				replay = false;
				PlayerPrefs.SetInt("cur_stage",lf.index+1);
				PlayerPrefs.Save();
			}
		}
		else
		{
			// Last stage: a replay if the saved progress is already past it, otherwise the run is
			// finished and that is saved.
			if(PlayerPrefs.GetInt("cur_stage") > lf.index)
			replay = true;
			else
			{
				replay = false;
				finished = true;
				PlayerPrefs.SetInt("cur_stage",lf.index+1);
				PlayerPrefs.Save();
			}
		}
	}
	/// <summary>
	/// Times are kept under the stage scene name. Each completion overwrites the time, so the label
	/// shows the time from the previous run.
	/// </summary>
	void CalcScore()
	{
		UILabel scst = lscore.GetComponent<UILabel>();
		if(PlayerPrefs.HasKey(stage))
		{
			scst.text = "Your time was "+PlayerPrefs.GetString(stage);
			PlayerPrefs.SetString(stage,timescore);
			PlayerPrefs.Save();
		}
		else
		{
			scst.text = "Oops! This is your high score";
			PlayerPrefs.SetString(stage,timescore);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// On a replay, exit and next both go to the cont scene. Retry reloads the stage by its scene
	/// name.
	/// </summary>
	void AfterCall()
	{
		
		switch(mButton)
		{
			case "mexit":
				{
					if(replay)
					{
						Application.LoadLevel("cont");
					}
					else
					{
						Application.LoadLevel("main");
					}
				}break;
			case "mretry":
				{
					Application.LoadLevel(stage);
				}break;
			case "mnext":
				{
					LevelFormer lf = GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
					if(replay)
					{
						Application.LoadLevel("cont");
					}
					else if(!finished)
					{
						// Init has saved the next stage as unlocked, so this moves on and starts it.
						lf.StartLevel(++lf.index);
					}
					else
					{
						Application.LoadLevel("finita");
					}
				}break;
		}
			
	}
	void DoneScreen()
	{
		LevelFormer lf = GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		done.gameObject.SetActiveRecursively(true);
		UILabel tst = leveltext.GetComponent<UILabel>();
		tst.text = "Moves: "+lf.moves;
	}
	
}
