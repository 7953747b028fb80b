/*
 * Loads the level list and resets mButton to "none" on wake, and forwards AfterCall to
 * LevelFormer.
 */
using UnityEngine;

public class cont_awake : MonoBehaviour {

	void Awake () {
		LevelFormer mLevel ;
		mLevel =  GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		
		
		mLevel.LoadLevelList();
		mLevel.mButton = "none";
		
	}

	void AfterCall()
	{
		LevelFormer mLevel ;
		mLevel =  GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		mLevel.AfterCall();
	}
}
