/*
 * Hands this button's name to the main menu's MBManager; for the three share names it also calls
 * SNButtons, which reads that stored name.
 */
using UnityEngine;

public class Click_MM : MonoBehaviour 
{
	void SetName()
	{
		MBManager mm = GameObject.Find("MainMenu").GetComponent<MBManager>();
		mm.mButton = gameObject.name;
		switch(gameObject.name)
		{
			
			case "socfbook":
				{
					mm.SNButtons();
				}
				break;
			case "socGoog":
				{
					mm.SNButtons();
				}
				
				break;
			case "soctweet":
				{
					mm.SNButtons();
				}
				
				break;
		}
	}
}
