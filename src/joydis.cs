using UnityEngine;

public class joydis : MonoBehaviour {
//turns off joystick when trigger exit	
	void OnTriggerExit()
	{
		GameObject mJ = GameObject.Find("Joystick");	
		mJ.gameObject.SetActiveRecursively(false);
	}
}
