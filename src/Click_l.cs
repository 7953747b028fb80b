/*
 * Hands this button's name to the persistent LevelFormer for its AfterCall.
 */
using UnityEngine;

public class Click_l : MonoBehaviour 
{
	void SetName()
	{
		LevelFormer gg = GameObject.Find("GeneralSetup").GetComponent<LevelFormer>();
		gg.mButton = gameObject.name;
	}
}
