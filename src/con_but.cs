/*
 * Shows a level-select button as done or locked from the LevelFormer state entry indexed by its
 * own name; only an entry of 1 enables the button.
 */
using UnityEngine;

public class con_but : MonoBehaviour {

	void Start () 
	{
		LevelFormer mLevel ;
		mLevel = GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		GameObject mDone = transform.Find("Done").gameObject;
		GameObject mLocked = transform.Find("Locked").gameObject;
		UIButtonScale mScale = gameObject.GetComponent<UIButtonScale>();
		UIButtonMessage mMessage = gameObject.GetComponent<UIButtonMessage>();
		// The object name must parse as an integer within the range of state.
		int i =int.Parse(gameObject.name);
		if (mLevel.state[i]==1){
		mDone.SetActiveRecursively(true);
		mLocked.SetActiveRecursively(false);
		mScale.enabled=true;
		mMessage.enabled=true;
		}
		else{
		gameObject.collider.enabled=false;
		mDone.SetActiveRecursively(false);
		mLocked.SetActiveRecursively(true);
		mScale.enabled=false;
		mMessage.enabled=false;}
		
	}

}
