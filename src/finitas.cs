/*
 * Labels the hardness object with the current LevelFormer hardness on wake; AfterCall loads the
 * main scene only when mButton is "mExmain".
 */
using UnityEngine;

public class finitas : MonoBehaviour {

	
	public string mButton;
	public GameObject hardness;
	void Awake () {
		LevelFormer mLevel ;
		mLevel =  GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		UILabel Finish = hardness.GetComponent<UILabel>();
		Finish.text = "the "+mLevel.hardness+" Level set";
		
	}
	void AfterCall()
	{
		
		
		switch(mButton)
		{ 
			case "mExmain":
			Application.LoadLevel("main");
			break;			
		}
		
	}
}
