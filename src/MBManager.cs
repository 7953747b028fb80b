/*
 * Drives the main menu panels: Awake loads saved progress into the persistent LevelFormer, and
 * AfterCall switches panels or forwards choices by the name in mButton, set by the menu buttons.
 * Showing a panel activates it and sends it OnClick. Difficulty choices and Continue are passed to
 * LevelFormer.AfterCall, and SNButtons opens a share link for the social buttons.
 */
using UnityEngine;

public class MBManager : MonoBehaviour 
{
	public string mButton;
	public GameObject StartGame;
	public GameObject NewGame;
	public GameObject GMode;
	public GameObject GenSetup;
	
	
	void Awake()
	{
		// The GeneralSetup object persists from the first scene, so it is found here and its list
		// loaded before any menu choice reads state.
		GenSetup = GameObject.Find("GeneralSetup");
		LevelFormer lf = GenSetup.GetComponent<LevelFormer>();
		lf.LoadLevelList();
	}
	void AfterCall()
	{
		LevelFormer lf = GenSetup.GetComponent<LevelFormer>();
		switch(mButton)
		{
			case "Start":
				{
					
					StartGame.gameObject.SetActiveRecursively(false);
					
					// state[1] is 1 once saved progress reaches the second slot, e.g. cur_stage 1
					// or more; then the new-or-continue panel is offered, else the GMode panel
					// comes straight away.
					if(lf.state[1] == 1)
					{
						
						NewGame.gameObject.SetActiveRecursively(true);
						NewGame.gameObject.SendMessage("OnClick");
					}
					else
					{
						
						GMode.gameObject.SetActiveRecursively(true);
						GMode.gameObject.SendMessage("OnClick");
					}
				}break;
			case "Quit":
				Application.Quit();break;
			case "BackStart":
				{
					NewGame.gameObject.SetActiveRecursively(false);
					StartGame.gameObject.SetActiveRecursively(true);
					StartGame.gameObject.SendMessage("OnClick");
				}break;
			case "NGame":
				{
					
					NewGame.gameObject.SetActiveRecursively(false);
					GMode.gameObject.SetActiveRecursively(true);
					GMode.gameObject.SendMessage("OnClick");
				}break;	
			case "Cont":
				{
					NewGame.gameObject.SetActiveRecursively(false);
					// Reuses LevelFormer's Continue case, which loads the cont scene.
					GenSetup.GetComponent<LevelFormer>().mButton = "Continue";
					GenSetup.GetComponent<LevelFormer>().AfterCall();
				}break;
			case "BackNG":
				{
					GMode.gameObject.SetActiveRecursively(false);
					// Back from GMode goes where Start came from, by the same state[1] test.
					if(lf.state[1] == 1)
					{
						NewGame.gameObject.SetActiveRecursively(true);
						NewGame.gameObject.SendMessage("OnClick");
					}
					else
					{
					StartGame.gameObject.SetActiveRecursively(true);
					StartGame.gameObject.SendMessage("OnClick");
					}
				}break;
			case "Beginner":
				{
					// The difficulty name passes unchanged, so it must match LevelFormer's case
					// labels.
					GenSetup.GetComponent<LevelFormer>().mButton = mButton;
					GenSetup.GetComponent<LevelFormer>().AfterCall();
				}break;
			case "Easy":
				{
					GenSetup.GetComponent<LevelFormer>().mButton = mButton;
					GenSetup.GetComponent<LevelFormer>().AfterCall();
				}break;
			case "Normal":
				{
					GenSetup.GetComponent<LevelFormer>().mButton = mButton;
					GenSetup.GetComponent<LevelFormer>().AfterCall();
				}break;
			case "Hard":
				{
					GenSetup.GetComponent<LevelFormer>().mButton = mButton;
					GenSetup.GetComponent<LevelFormer>().AfterCall();
				}break;
		}
	}
	public void SNButtons()
	{
		switch(mButton)
		{
			
			case "socfbook":
				{
					Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.Draveno.Lime3D");
				}
				break;
			case "socGoog":
				{
					Application.OpenURL("https://plus.google.com/share?url=https://play.google.com/store/apps/details?id=com.Draveno.Lime3D");
				}
				
				break;
			case "soctweet":
				{
					Application.OpenURL("http://twitter.com/intent/tweet?text=Look%20at%20new%20amszing%203D%20maze%20game%20for%20Android%20platform%20Lime%203D.%20https://play.google.com/store/apps/details?id=com.Draveno.Lime3D");
					}
				
				break;
		}
	}
}
